/*
 * Base for objects that switches drive. Awake records whether an AudioSource exists and calls Init
 * for subclasses; Perform ignores calls while Moving, stores v, and restarts the sound for nonzero
 * v.
 */
using UnityEngine;

public class Responder : MonoBehaviour
{
    //特有的状态
    [HideInInspector] public ResponderState state;
    public float moveTime;//移动时间

    [HideInInspector] public float currentMoveTime;
    [HideInInspector] public int value;//1:0:-1
    //可能会有旋转的风车叶子，有升降的桥，
    //通过自己的状态，让自己的值+，0，-去移动。


    //特有的属性
    [HideInInspector] public AudioSource audioS;
    [HideInInspector] public bool haveAudio;
    private void Awake()
    {
        haveAudio =TryGetComponent<AudioSource>(out audioS);
        Init();//装机
    }
    public virtual void Init()
    {

    }
    public virtual void Perform(int v)
    {         
        if (state == ResponderState.Moving) return;//如果自己还在移动，就不执行下面的语句
        value = v;
        if(value==0)return;//value=0时，没有设定，不用赋值，也没有运动，也不需要播放音频
        if(haveAudio)
        {
            if(audioS.isPlaying)
            {
                audioS.Stop();
            }
            // Stopping first makes each trigger replay from the start.
            audioS.Play();
        }
    } 
}
