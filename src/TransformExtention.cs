using UnityEngine;

public static class TransformExtention
{
    /// <summary>
    /// Where the generator's energy sets off to the gadget it powers: the stage's hand generator.
    /// </summary>
    public static Transform GetHandGeneratorTransform()
    {
        return Object.FindObjectOfType<HandGenerator>().transform;
    }
}
