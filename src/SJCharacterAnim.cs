/*
 * Fires the Animator trigger "Cheer"; the Animator is fetched once in Awake.
 */
using UnityEngine;

public class SJCharacterAnim : MonoBehaviour
{
    Animator animator;
    private void Awake()
    {
        animator = GetComponent<Animator>();
    }
    public void Cheer()
    {
        animator.SetTrigger("Cheer");
    }
}
