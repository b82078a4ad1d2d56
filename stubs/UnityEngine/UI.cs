// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems): the parts
// keep their state; pointer events reach the handlers on the pressed object. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>
    /// Imitates the Unity UI, event and event-system types the game touches. UnityEvent runs its
    /// inspector calls before its added listeners. ExecuteEvents passes a pointer event up the
    /// parent chain to the first object with enabled handlers. LayoutRebuilder has every layout
    /// group under a root place its children at once.
    /// </summary>
    public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5, LowerLeft = 6, LowerCenter = 7, LowerRight = 8 }

    public class Canvas : Behaviour { }
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true, blocksRaycasts = true;
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }
}

namespace UnityEngine.Audio
{
    // Only here so that `using UnityEngine.Audio` finds its namespace.
    public class AudioMixer : Object { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public class UnityEvent
    {
        [NonSerialized] private List<UnityAction> listeners = new List<UnityAction>();
        // The inspector's listeners (StandIn.Host.AddPersistentListener): an object's method, kept with the event, so
        // a clone's event calls the clone's object.
        [SerializeField] internal List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        private List<UnityAction> L => listeners ??= new List<UnityAction>();
        public void AddListener(UnityAction call) => L.Add(call);
        public void RemoveAllListeners() => L.Clear();
        public void Invoke()
        {
            foreach (var c in m_PersistentCalls.ToArray()) c.target.GetType().GetMethod(c.methodName, Type.EmptyTypes).Invoke(c.target, null);
            foreach (var l in L.ToArray()) l();
        }
    }

    [Serializable]
    internal class PersistentCall
    {
        public Object target;
        public string methodName;
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        [NonSerialized] private List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        private List<UnityAction<T0>> L => listeners ??= new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => L.Add(call);
        public void RemoveAllListeners() => L.Clear();
        public void Invoke(T0 a) { foreach (var l in L.ToArray()) l(a); }
    }

    [Serializable]
    public class UnityEvent<T0, T1>
    {
        [NonSerialized] private List<UnityAction<T0, T1>> listeners = new List<UnityAction<T0, T1>>();
        private List<UnityAction<T0, T1>> L => listeners ??= new List<UnityAction<T0, T1>>();
        public void AddListener(UnityAction<T0, T1> call) => L.Add(call);
        public void Invoke(T0 a, T1 b) { foreach (var l in L.ToArray()) l(a, b); }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public class PointerEventData { }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, PointerEventData eventData);

        public static bool Execute<T>(GameObject target, PointerEventData data, EventFunction<T> f) where T : IEventSystemHandler
        {
            var handlers = target.GetComponents<T>().Where(h => !(h is Behaviour b) || b.isActiveAndEnabled).ToArray();
            foreach (var h in handlers) f(h, data);
            return handlers.Length > 0;
        }

        /// <summary>Sends to the first object, from the target up its parents, that handles the event.</summary>
        public static GameObject ExecuteHierarchy<T>(GameObject root, PointerEventData data, EventFunction<T> f) where T : IEventSystemHandler
        {
            for (var t = root.transform; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy && Execute(t.gameObject, data, f)) return t.gameObject;
            return null;
        }
    }
}

namespace UnityEngine.UI
{
    public class VertexHelper { }

    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;
        public virtual Color color { get => m_Color; set => m_Color = value; }
        public virtual Material material { get; set; }
        public bool raycastTarget = true;
        public RectTransform rectTransform => transform as RectTransform;
        protected virtual void OnPopulateMesh(VertexHelper vh) { }
        public virtual void SetMaterialDirty() { }
        public virtual void SetVerticesDirty() { }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
        /// <summary>Sizes the rect to the sprite's pixels.</summary>
        public void SetNativeSize()
        {
            // The sprite's pixel size is copied as it is in this stub, unlike Unity, which divides
            // it by the image's pixels per unit.
            if (sprite != null && rectTransform != null && sprite.rect.width > 0) rectTransform.sizeDelta = sprite.rect.size;
        }
    }

    public class RawImage : Graphic { }

    public class Text : Graphic
    {
        [SerializeField] private string m_Text = "";
        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
        public Font font;
        public int fontSize = 14;
        public TextAnchor alignment;
    }

    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField] private bool m_Interactable = true;
        [SerializeField] private Graphic m_TargetGraphic;
        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
        /// <summary>
        /// With no graphic assigned, this stub falls back to a Graphic on the same object, unlike
        /// Unity, whose getter returns only the assigned one (Unity fills it in when the component
        /// is reset in the editor).
        /// </summary>
        public Graphic targetGraphic { get => m_TargetGraphic ?? GetComponent<Graphic>(); set => m_TargetGraphic = value; }
        public Image image { get => targetGraphic as Image; set => m_TargetGraphic = value; }
        public virtual bool IsInteractable() => m_Interactable && GetComponentsInParent<CanvasGroup>().All(g => g.interactable);
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }
        /// <summary>
        /// The pointer button is ignored in this stub, unlike Unity, which presses only for the
        /// left button.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable()) m_OnClick.Invoke();
        }
    }

    public class ScrollRect : UIBehaviour
    {
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }
        [SerializeField] private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
        private Vector2 normalized = new Vector2(0, 1);
        public ScrollRectEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
        public Vector2 normalizedPosition
        {
            get => normalized;
            // This stub raises the event in the setter on every assignment, even of an unchanged
            // value, unlike Unity's ScrollRect, which moves its content here and raises
            // onValueChanged later in LateUpdate, only if the position changed.
            set { normalized = value; m_OnValueChanged.Invoke(value); }
        }
    }

    public class CanvasScaler : UIBehaviour
    {
        public Vector2 referenceResolution = new Vector2(800, 600);
    }

    public abstract class LayoutGroup : UIBehaviour
    {
        public RectOffset padding = new RectOffset();
        protected RectTransform rectTransform => transform as RectTransform;
        protected List<RectTransform> rectChildren => transform.Cast<Transform>().Where(t => t.gameObject.activeInHierarchy).OfType<RectTransform>().ToList();
        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }
        public abstract void SetLayoutHorizontal();
        public abstract void SetLayoutVertical();
    }

    public class RectOffset
    {
        public int left, right;
        public int horizontal => left + right;
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public enum Constraint { FixedColumnCount = 1 }
        [SerializeField] protected Vector2 m_CellSize = new Vector2(100, 100);
        [SerializeField] protected Vector2 m_Spacing;
        [SerializeField] protected Constraint m_Constraint;
        [SerializeField] protected int m_ConstraintCount = 2;
        public Vector2 cellSize { get => m_CellSize; set => m_CellSize = value; }
        public Vector2 spacing { get => m_Spacing; set => m_Spacing = value; }
        public Constraint constraint { get => m_Constraint; set => m_Constraint = value; }
        public int constraintCount { get => m_ConstraintCount; set => m_ConstraintCount = Mathf.Max(1, value); }

        private int Columns()
        {
            if (m_Constraint == Constraint.FixedColumnCount) return m_ConstraintCount;
            var width = rectTransform != null ? rectTransform.sizeDelta.x - padding.horizontal : 0;
            return Mathf.Max(1, Mathf.FloorToInt((width + m_Spacing.x) / (m_CellSize.x + m_Spacing.x)));
        }

        /// <summary>Sizes each child to the cell and places it in rows from the upper left.</summary>
        public override void SetLayoutHorizontal()
        {
            int cols = Columns(), i = 0;
            foreach (var c in rectChildren)
            {
                c.sizeDelta = m_CellSize;
                c.anchoredPosition = new Vector2(padding.left + (i % cols) * (m_CellSize.x + m_Spacing.x) + m_CellSize.x / 2,
                    -(i / cols) * (m_CellSize.y + m_Spacing.y) - m_CellSize.y / 2);
                i++;
            }
        }
        public override void SetLayoutVertical() => SetLayoutHorizontal();
    }
    public static class LayoutRebuilder { public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { foreach (var g in layoutRoot.GetComponentsInChildren<LayoutGroup>()) { g.SetLayoutHorizontal(); g.SetLayoutVertical(); } } }
}
