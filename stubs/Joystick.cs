// Stand-in for the joystick package's zFrame.UI.Joystick: the host raises its events.
using UnityEngine;
using UnityEngine.Events;

namespace zFrame.UI
{
    public class Joystick : MonoBehaviour
    {
        public UnityEvent<Vector2> OnValueChanged = new UnityEvent<Vector2>();
        public UnityEvent<Vector2> OnPointerUp = new UnityEvent<Vector2>();
    }
}
