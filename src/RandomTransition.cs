using UnityEngine;

/// <summary>
/// RandomTransition
/// </summary>
public class RandomTransition : StateMachineBehaviour
{
    int hashRandom;
    /// <summary>
    /// Starts as an empty array, so code iterating pairs never meets null.
    /// </summary>
    [SerializeField]
    Pair[] pairs={ };
    float total;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    [System.Serializable]
    class Pair
    {
        public int index;
        public float 確率;
    }
}
