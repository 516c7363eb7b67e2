using UnityEngine;

public class PlayerEnterCandy : MonoBehaviour
{
    public GameObject changeButton;

    /// <summary>
    /// Collisions are received but no response happens here.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
    }
}
