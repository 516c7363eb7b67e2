using UnityEngine;

public class PlayerEnterCandy : MonoBehaviour
{
    public GameObject changeButton;

    /// <summary>
    /// A Player touching the candy shows the change-character button.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.CompareTag("Player"))
        {
            changeButton.SetActive(true);
        }
    }
}
