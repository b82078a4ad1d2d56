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

    /// <summary>
    /// On entering the state, one pair is picked by its weight (確率) and its index set on the
    /// animator's "Random" parameter.
    /// </summary>
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        hashRandom = Animator.StringToHash("Random");
        total = 0f;
        foreach (var pair in pairs)
            total += pair.確率;
        float value = Random.Range(0f, total);
        foreach (var pair in pairs)
        {
            if (value < pair.確率)
            {
                animator.SetInteger(hashRandom, pair.index);
                return;
            }
            value -= pair.確率;
        }
    }

    [System.Serializable]
    class Pair
    {
        public int index;
        public float 確率;
    }
}
