/*
 * A one-time pickup: on Player contact it plays a pooled effect here, shows powerOpenUI, hides the
 * mesh, disables its collider so it cannot fire again, and plays its sound.
 */
using UnityEngine;

public class OpenPower : MonoBehaviour
{
    [SerializeField] private Transform powerOpenUI;

    [SerializeField] private GameObject meshRender;
    [SerializeField] private string effectName;
    AudioSource audioSource;
    Collider cr;
    ParticleSystem ps;
    private void Awake()
    {
        cr=GetComponent<Collider>();
        audioSource = GetComponent<AudioSource>();
    }
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.CompareTag("Player"))
        {
            // The particle system is the pool object's first child, so its parent is what gets
            // moved.
            ps = ObjectPool.GetInstance().GetObj(effectName).transform.GetChild(0).GetComponent<ParticleSystem>();
            ps.transform.parent.position = transform.position;
            ps.Play();
            powerOpenUI.gameObject.SetActive(true);
            meshRender.SetActive(false);
            cr.enabled = false;
            audioSource.Play();
        }
    }
}
