/*
 * Base switch holding Transmit links to responders and a value of -1, 0 or 1. Judge sends a
 * nonzero value to each responder, Single links only on 1 and Double links for either sign; CanMD
 * reports whether every responder is Idle.
 */
using UnityEngine;

public class Switch : MonoBehaviour
{
    //放responder的数组
    [SerializeField] private Transmit[] responders;
    [HideInInspector] public SJBalloon balloon;
    //附加项
    [HideInInspector] public  int value;
    public float systemAngle = 0.3f;
    public virtual void MountBalloon(SJBalloon sb)
    {
    }//给气球装机
    public virtual void DumpBalloon()
    {
    }//给气球拆机
    private void OnMouseDown()
    {
        // Tapping the mechanism takes its balloon back; DumpBalloon checks that it holds one.
        DumpBalloon();
    }
    public bool CanMD()
    {
        // An empty responder list counts as idle.
        for (int i = 0; i < responders.Length; i++)
        {
            if (responders[i].responder.state != ResponderState.Idle)
            {
                return false;
            }
        }
        return true;
    }
    public virtual void Judge()
    {
        if (value == 0) return;
        foreach (var transmit in responders)
        {
            //结果不为0的情况
            if(transmit.outputType==OutputType.Single)
            {
                // Single links react to 1 only, so a reverse value leaves them in place.
                if(value==1)
                {
                    transmit.responder.Perform(value);
                }
                else
                {
                    continue;
                }
            }
            if(transmit.outputType==OutputType.Double)
            {
                transmit.responder.Perform(value);
            }
        }
    }
}
