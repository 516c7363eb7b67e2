/*
 * A responder that turns itself, or its parent when rotateParent is set and one exists, by
 * angelStep degrees about normal over moveTime seconds; with numberLimited it stops after
 * rotateNumber turns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RotateResponder : Responder
{
    [SerializeField] private Vector3 normal;    
    [SerializeField] private float angelStep;
   
    [SerializeField] private bool numberLimited=true;
    [SerializeField] private int rotateNumber = 2;
    int usedNumber;//已经使用的次数

    [SerializeField] private bool rotateParent;
    Transform rotateTrans;//旋转的是谁
    public override void Init()
    {
        base.Init();
        if(rotateParent&&transform.parent!=null)
        {
            rotateTrans = transform.parent;
        }
        else
        {
            rotateTrans = transform;
        }
    }
    /// <summary>
    /// 执行或者改变
    /// </summary>
    /// <param name="v"></param>
    public override void Perform(int v)
    {
        base.Perform(v);
        StartCoroutine("Move");
    }
    IEnumerator Move()
    {
        // The count is checked at start, so with rotateNumber 2 a third call does nothing.
        if(numberLimited&& usedNumber>=rotateNumber) 
        {
            StopCoroutine("Move");
            yield break;
        }
        state = ResponderState.Moving;
        currentMoveTime = 0;      
        while (currentMoveTime < moveTime)
        {
            currentMoveTime += Time.deltaTime;            
            // A value of -1 flips the axis and reverses the turn; angelStep 90 over moveTime 0.5
            // turns 180 degrees per second, about 90 in total.
            rotateTrans.Rotate(value * normal, angelStep/ moveTime * Time.deltaTime);
            yield return Time.deltaTime;
        }
        state = ResponderState.Idle;
        // Only completed turns are counted.
        usedNumber += 1;
        StopCoroutine("Move");
    }
}
