using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace TalreLia.Store.Rate {
    /// <summary>
    /// A pointer event on a star, with the star's Index.
    /// </summary>
    [Serializable]
    public class RateStarEvent : UnityEvent<PointerEventData, int> {
    }
}
