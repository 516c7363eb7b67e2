/*
 * Disables this object's collider as soon as anything not tagged Ghost collides with it.
 */
using UnityEngine;

public class ForGhostS : MonoBehaviour
{
    Collider cr;
    private void Awake()
    {
        cr = GetComponent<Collider>();
    }
    private void OnCollisionEnter(Collision collision)
    {
        if(!collision.transform.CompareTag("Ghost"))
        {
            cr.enabled = false;
        }
    }
}
