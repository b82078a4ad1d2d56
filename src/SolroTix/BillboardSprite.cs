/*
 * Turns the object at each interval to match the main camera's yaw, keeping it upright so a flat
 * sprite faces the viewer.
 */
using UnityEngine;

namespace SolroTix {
    public class BillboardSprite : MonoBehaviour {
        private Transform cameraTransform;

        [SerializeField]
        private float updateIntervalTime;

        private float elapsedTime;

        private Transform CameraTransform {
            get {
                if (cameraTransform == null) {
                    cameraTransform = Camera.main.transform;
                }

                return cameraTransform;
            }
        }

        void Update() {
            // With an interval of 0 the turn runs every other frame, since a reset elapsedTime of
            // 0 is not greater than 0.
            if (elapsedTime > updateIntervalTime) {
                LookTarget();
                elapsedTime = 0;
            } else {
                elapsedTime += Time.deltaTime;
            }
        }


        public void LookTarget() {
            transform.rotation = Quaternion.Euler(0, CameraTransform.rotation.eulerAngles.y, 0);
        }
    }
}
