using TMPro;
using UnityEngine;

/// <summary>
/// PreciseLocaleText
/// </summary>
public class PreciseLocaleText : MonoBehaviour
{
    private void Start()
    {
        string str = "1";
        // UTF-16 counts both strings as one code unit, so each logs two bytes.
        Debug.Log(System.Text.Encoding.Unicode.GetByteCount(str));
        string str2 = "あ";
        Debug.Log(System.Text.Encoding.Unicode.GetByteCount(str2));
    }
}
