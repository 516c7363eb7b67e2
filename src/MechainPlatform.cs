/*
 * Lets Player or Ghost objects ride a platform tagged Mechanism by parenting them to it on contact
 * and restoring their earlier parent when contact ends.
 */
using UnityEngine;

public class MechainPlatform : MonoBehaviour
{
    Collider crr;
    [SerializeField] private bool forGhost;
    Transform originParent;//原本的父物体
    private void Awake()
    {
        crr = transform.GetComponent<Collider>();
    }
    private void OnCollisionEnter(Collision collision)
    {
        if (transform.CompareTag("Mechanism"))
        {
            if (collision.transform.CompareTag("Player") || collision.transform.CompareTag("Ghost"))
            {
                // A single former parent is stored, so with two riders both get back whichever
                // parent was recorded last.
                originParent = collision.transform.parent;
                collision.transform.parent = this.transform;
                Debug.Log(collision.transform.name + " p or g enter  " + transform.name);
            }
        }
    }
    private void OnCollisionExit(Collision collision)
    {
        if (transform.CompareTag("Mechanism"))
        {
            if (collision.transform.CompareTag("Player") || collision.transform.CompareTag("Ghost"))
            {

                collision.transform.parent = originParent;
                Debug.Log(collision.transform.name + " p or g exit  " + transform.name);
            }
        }
    }
}
