/*
 * A switch driven by a balloon mounted on one of its child mount points. MountBalloon accepts a
 * balloon only when none is held and all responders are idle, parents it to a mount, sets value
 * from which side of a reference plane it sits on, and calls Judge. DumpBalloon hands the balloon
 * to UGrad and reverses the value.
 */
using UnityEngine;

public class MountSwitch : Switch
{
    Transform[] mounts;
    public Transform reference;
    public Vector3 normal;
    private void Awake()
    {
        // Every direct child counts as a mount point; layouts of one or two are handled.
        mounts = new Transform[transform.childCount];
        for(int i=0;i<mounts.Length;i++)
        {
            mounts[i]=transform.GetChild(i);
        }
    }
    public override void MountBalloon(SJBalloon sb)
    {
        if (balloon)return;
        if(CanMD())
        {
            balloon = sb;
            JudgeMount();
            if (!(balloon.isActiveAndEnabled))
            {
                sb.gameObject.SetActive(true);
            }
        }
    }
    public override void DumpBalloon()
    {
        if (!balloon) return;//要判断这个物体上有没有气球 不能只靠障碍物判断
        if(CanMD())
        {
            UGrad.grad.GetOneItem(balloon);
            balloon = null;
            JudgeDump();
            
        }
    }
    void JudgeMount()
    {
       // Without a reference, a single mount always gives value 1.
       if(!reference&&mounts.Length==1)
        {
            balloon.transform.parent = mounts[0];
            balloon.transform.localPosition=Vector3.zero;
            value = 1;
        }
        if(reference)
        {
            if (mounts.Length == 1)
            {
                balloon.transform.parent = mounts[0];//balloon的父物体就是mount
                balloon.transform.localPosition = Vector3.zero;
            }
            if(mounts.Length == 2)
            {
                float distance1=Vector3.Distance(balloon.transform.position, mounts[0].position);
                float distance2 = Vector3.Distance(balloon.transform.position, mounts[1].position);
                // With two mounts the balloon goes to the nearer one, the first on a tie.
                if (distance1 <= distance2)
                {
                    balloon.transform.parent = mounts[0];//balloon的父物体就是mount
                }
                else
                {
                    balloon.transform.parent = mounts[1];//balloon的父物体就是mount
                }
                balloon.transform.localPosition = Vector3.zero;
            }
            // Projection of the balloon's offset from reference onto normal; within ±systemAngle
            // gives 0, e.g. 0.5 with the default 0.3 gives 1.
            float v = Vector3.Dot(balloon.transform.position - reference.position, normal);
            if (v < -systemAngle)
            {
                value = -1;
            }
            else if (v > systemAngle)
            {
                value = 1;
            }
            else
            {
                value = 0;
            }
        }      
        Judge();
    }
    void JudgeDump()
    {
        // Dumping swaps 1 and -1 so responders move back; a value of 0 stays 0 and fires nothing.
        if (value == 1)
        {
            value = -1;
        }
        else if (value ==-1)
        {
            value = 1;
        }
        if (value != 0 ) Judge();
    }
}
