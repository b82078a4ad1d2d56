/*
 * Raises onLongPress once a pointer has been held down on this UI object for half a second.
 * Pointer down starts the timer, Update adds the frame time while the press lasts, and pointer up
 * cancels and resets it. Listeners come from the inspector or from AddPressending.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace TalreLia.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class LongPressButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public UnityEvent onLongPress = new UnityEvent();

        public void AddPressending(UnityAction action)
        {
            onLongPress.AddListener(action);
        }

        private const float LongPressTime = 0.5f;

        private bool isPressed;
        private float pressedTime;

        private void Update()
        {
            if (isPressed)
            {
                // Time.deltaTime is scaled, so with Time.timeScale at 0 the timer never reaches
                // the threshold.
                pressedTime += Time.deltaTime;
                // Fires once a press has been held for LongPressTime.
                if (pressedTime >= LongPressTime)
                {
                    // Clearing the flag before invoking makes it fire once per press; holding
                    // longer does nothing more until the next pointer down.
                    isPressed = false;
                    onLongPress.Invoke();
                }
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            isPressed = true;
            pressedTime = 0;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            isPressed = false;
            pressedTime = 0;
        }

    }
}
