/*
 * Shows an arrow under a Joystick while the stick is deflected, pointing along its direction. It
 * subscribes to the joystick's value and pointer-up events in Start, hides on release and
 * unsubscribes on destroy.
 */
using UnityEngine;

namespace zFrame.UI
{
    public class DirectionArrow : MonoBehaviour
    {
        private Joystick joystick;

        void Start()
        {
            joystick = GetComponentInParent<Joystick>();
            if (null == joystick)
            {
                throw new System.InvalidOperationException(
                    "The directional arrow is an optional part of the joystick and it relies on the instance of the joystick!");
            }

            joystick.OnPointerUp.AddListener(OnPointerUp);
            joystick.OnValueChanged.AddListener(UpdateDirectionArrow);
            // It starts hidden; the first nonzero joystick value shows it again.
            gameObject.SetActive(false);
        }

        void OnDestroy()
        {
            joystick.OnPointerUp.RemoveListener(OnPointerUp);
            joystick.OnValueChanged.RemoveListener(UpdateDirectionArrow);
        }

        private void UpdateDirectionArrow(Vector2 position)
        {
            // A zero vector keeps the last rotation and visibility.
            if (position.magnitude != 0)
            {
                if (!gameObject.activeSelf)
                {
                    gameObject.SetActive(true);
                }

                // Vector2.Angle is unsigned, 0 to 180, so the sign of y picks the side: (0,-1)
                // gives 90 times -1, or -90 degrees about z.
                transform.localEulerAngles = new Vector3(0, 0, Vector2.Angle(Vector2.right, position) * (position.y > 0 ? 1 : -1));
            }
        }

        private void OnPointerUp(Vector2 pos)
        {
            gameObject.SetActive(false);
        }
    }
}
