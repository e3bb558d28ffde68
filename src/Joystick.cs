/*
 * Turns a drag into player steering. Start records the handle's resting position, and OnDrag
 * clamps the pointer's offset from it to range and passes its x and y to
 * playerController.MoveAndRotate. OnPointerUp puts the handle back and sends zero, while Instance
 * finds the component once and caches it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityStandardAssets.CrossPlatformInput
{
    /// <summary>
    /// On-screen stick: the handle follows the drag up to range from its centre and steers the player.
    /// </summary>
    public class Joystick : MonoBehaviour, IDragHandler, IPointerUpHandler
    {
        static Joystick instance;

        public static Joystick Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<Joystick>();
                }

                return instance;
            }
        }

        public float range = 100f;
        private Vector3 centre;

        void Start()
        {
            centre = transform.position;
        }

        public void OnDrag(PointerEventData data)
        {
            // x turns, y runs.
            Vector3 offset = Vector3.ClampMagnitude((Vector3)data.position - centre, range);
            transform.position = centre + offset;
            // A drag 300 units right with range 100 gives MoveAndRotate(100, 0), so the input's
            // length never exceeds range.
            playerController.Instance.MoveAndRotate(offset.x, offset.y);
        }

        public void OnPointerUp(PointerEventData data)
        {
            ResetJoy();
            playerController.Instance.MoveAndRotate(0, 0);
        }

        public void ResetJoy()
        {
            transform.position = centre;
        }
    }
}
