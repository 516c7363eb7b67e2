/*
 * Reacts to bodies hitting it: Player or Ghost spawn a pooled splash at the first contact point,
 * play sound, lose gravity and restart the scene after overTime; bodies tagged otherTag get only
 * splash and sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OnCharacterEnter : MonoBehaviour
{
    [SerializeField] private string vfxName = "BigSplash";
    [SerializeField] private string playerTag = "Player";
    [SerializeField] private string otherTag = "BigSplash";

    [SerializeField] private float overTime = 0.05f;

    AudioSource audioS;
    private void Awake()
    {
        audioS=GetComponent<AudioSource>();
    }
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.CompareTag(playerTag)|| collision.transform.CompareTag("Ghost"))
        {
            ParticleSystem ps = ObjectPool.GetInstance().GetObj(vfxName).GetComponent<ParticleSystem>();
            ps.transform.position = collision.contacts[0].point;
            ps.Play();
            PlayAudio();
            // The hit object needs a Rigidbody here.
            collision.transform.GetComponent<Rigidbody>().useGravity=false;
            StartCoroutine("Restart");
        }
        if (collision.transform.CompareTag(otherTag))
        {
            ParticleSystem ps = ObjectPool.GetInstance().GetObj(vfxName).GetComponent<ParticleSystem>();
            ps.transform.position = collision.contacts[0].point;
            ps.Play();
            PlayAudio();
        }        
    }    
    private void PlayAudio()
    {
        // Skips replay while sound is already playing, so quick repeated hits do not restart it.
        if(!audioS.isPlaying)
        {
            audioS.Play();
        }
    }
    IEnumerator Restart()
    {
        yield return new WaitForSeconds(overTime);
        // Stops this component's coroutines, then reloads the active scene through SJSceneManager.
        StopAllCoroutines();        
        SJSceneManager.sceneManager.ReStart();
    }
}
