/*
 * Holds a serialized tab spawner and has no behaviour of its own.
 */
using UnityEngine;
using Dralavel;

public class TabButtonList : MonoBehaviour
{
    [SerializeField]
    Spawner tabSpawner;
}
