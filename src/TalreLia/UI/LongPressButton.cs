using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace TalreLia.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class LongPressButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public UnityEvent onLongPress;

        private bool isPressed;
        private float pressedTime;

        private void Update()
        {
            if (isPressed)
            {
                // Time.deltaTime is scaled time, so the count stops while Time.timeScale is 0.
                pressedTime += Time.deltaTime;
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
