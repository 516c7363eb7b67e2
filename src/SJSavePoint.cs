/*
 * Hides this save point when a Player-tagged object collides with it.
 */
using UnityEngine;

public class SJSavePoint : MonoBehaviour
{
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.tag == "Player")
        {
            this.gameObject.SetActive(false);
        }
    }
}
