/*
 * Moves its object between the position recorded in Start and otherPoint over moveTime seconds,
 * which comes from the Responder base along with currentMoveTime and state. With a Rigidbody it
 * drives velocity for that time; otherwise it steps the transform each frame. Either coroutine
 * sets state to Moving, then Idle, and snaps to the exact target.
 */
using UnityEngine;

public class TranslateResponder : Responder
{
    [SerializeField] private Transform otherPoint;
    private Vector3 startTrans;
    private Vector3 target;
    private Rigidbody rigi;

    void Start()
    {
        startTrans = transform.position;
        TryGetComponent(out rigi);
    }


    public override void Perform(int v)
    {
        base.Perform(v);

        // Any v other than -1 or 1 leaves target unchanged, so the move heads for the previous
        // target again.
        if (v == -1)
        {
            target = startTrans;
        }
        else if (v == 1)
        {
            target = otherPoint.position;
        }

        if (rigi)
        {
            StartCoroutine("MoveRigi");
        }
        else
        {
            StartCoroutine("Move");
        }
    }

    private System.Collections.IEnumerator Move()
    {
        currentMoveTime = 0f;
        state = ResponderState.Moving;
        // A constant velocity covers the whole gap in moveTime: 4 units over 2 seconds gives 2
        // units per second.
        Vector3 moveV = (target - transform.position) / moveTime;
        while (currentMoveTime < moveTime)
        {
            currentMoveTime += Time.deltaTime;
            transform.position += moveV * Time.deltaTime;
            yield return Time.deltaTime;
        }

        transform.position = target;
        state = ResponderState.Idle;

        StopCoroutine("Move");
    }

    private System.Collections.IEnumerator MoveRigi()
    {
        currentMoveTime = 0f;
        state = ResponderState.Moving;
        Vector3 moveV = (target - transform.position) / moveTime;
        rigi.velocity = moveV;
        while (currentMoveTime < moveTime)
        {
            currentMoveTime += Time.deltaTime;
            yield return Time.deltaTime;
        }
        rigi.velocity = Vector3.zero;
        transform.position = target;
        state = ResponderState.Idle;

        StopCoroutine("MoveRigi");
    }
}
