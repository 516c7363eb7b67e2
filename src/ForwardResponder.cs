/*
 * A responder that slides along direction by distance over moveTime seconds, forward for v = 1 and
 * backward for v = -1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ForwardResponder : Responder
{
    [SerializeField] private Vector3 direction;
    [SerializeField] private float distance;
    float moveSpeed;
    int moveDirection;
    private void Start()
    {
        // Speed is computed once; e.g. distance 4 over moveTime 2 gives 2 units per second.
        moveSpeed = distance / moveTime;
    }
    public override void Perform(int v)
    {
        base.Perform(v);
        moveDirection = v; 
        StartCoroutine("Move");
    }
    IEnumerator Move()
    {
        currentMoveTime=0;
        state= ResponderState.Moving;
        while(currentMoveTime<moveTime)
        {
            currentMoveTime+= Time.deltaTime;
            // Each frame moves by speed times frame time, so the total comes to about distance,
            // off by at most one frame's step.
            transform.Translate(moveDirection*direction*moveSpeed * Time.deltaTime);
            yield return Time.deltaTime;
        }
        state = ResponderState.Idle;
        StopCoroutine("Move");
    }
    private void OnCollisionEnter(Collision collision)
    {
        
    }
}
