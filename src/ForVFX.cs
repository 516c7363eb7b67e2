/*
 * Sends a pooled effect object back to ObjectPool life seconds after each enable, and keeps it
 * alive across scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ForVFX : MonoBehaviour
{
    public float life = 1;
    //池子的接受机
    private void Awake()
    {
        DontDestroyOnLoad(this);        
    }
    private void OnEnable()
    {
        StartCoroutine("Recycle");
    }
    IEnumerator Recycle()
    {
        yield return new WaitForSeconds(life);
        ObjectPool.GetInstance().RecycleObj(this.gameObject);
    }
}
