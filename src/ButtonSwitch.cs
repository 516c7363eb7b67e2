/*
 * Flips the switch value on each collision while all responders are idle, until canUseNumber
 * presses are spent.
 */
using UnityEngine;

public class ButtonSwitch : Switch
{
    [SerializeField] private int canUseNumber= 1;//按钮可以被使用的次数
    private int currentNumber;
    private void Awake()
    {
        value=-1;
    }
    private void OnCollisionEnter(Collision collision)
    {
        if (CanMD()&& currentNumber < canUseNumber)
        {
            JudgeEnter();
        }
    }
    private void JudgeEnter()
    {
        // Starting from -1, the first press gives 1.
        value = -value;
        currentNumber += 1;
        Judge();
    }
}
