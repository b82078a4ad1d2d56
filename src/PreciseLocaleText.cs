/*
 * On start, logs the UTF-16 byte counts of a digit and a hiragana character, two bytes each.
 */
using TMPro;
using UnityEngine;

/// <summary>
/// PreciseLocaleText
/// </summary>
public class PreciseLocaleText : MonoBehaviour
{
    private void Start()
    {
        Debug.Log(System.Text.Encoding.Unicode.GetByteCount("1"));
        Debug.Log(System.Text.Encoding.Unicode.GetByteCount("あ"));
    }
}
