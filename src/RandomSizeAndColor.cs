/*
 * On Awake, widens the object along local x by a random amount from minSize to maxSize and gives
 * it one of ten materials loaded from Resources.
 */
using UnityEngine;

public class RandomSizeAndColor : MonoBehaviour
{
    [SerializeField]
    private float maxSize;
    [SerializeField]
    private float minSize;

    private void Awake()
    {
        var size = Random.Range(minSize, maxSize);
        transform.localScale += new Vector3(size, 0, 0);

        //色をの決定
        GetComponent<MeshRenderer>().material = GetRandomColor();
    }

    private Material GetRandomColor()
    {
        // The integer overload of Range excludes its top value, so the index runs from 0 to 9.
        int value = Random.Range(0, 10);
        return Resources.Load<Material>("Color_" + value);
    }
}
