using UnityEngine;
using zFrame.UI;

public class SJCharacter : MonoBehaviour
{
    [SerializeField] private float speed = 2f;
    private bool able = true;
    private Vector2 input;
    private void Start()
    {
        Joystick joystick = GameObject.FindGameObjectWithTag("Joystick").GetComponent<Joystick>();
        joystick.OnValueChanged.AddListener(v => input = v);
        joystick.OnPointerUp.AddListener(v => input = Vector2.zero);
    }
    private void Update()
    {
        // Only the able character walks; the stick's x and y move it along x and z.
        if (able)
        {
            transform.position += new Vector3(input.x, 0, input.y) * speed * Time.deltaTime;
        }
    }
    public void Able()
    {
        able = true;
    }
    public void DissableIt()
    {
        able = false;
    }
}
