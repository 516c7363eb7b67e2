/*
 * Forwards a UI character-change request to the shared SJGameManager.manager instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterUI : MonoBehaviour
{
    [SerializeField]
    Sprite[] sprites;
    int index = 0;

    public void ChangeCharacter()
    {
        SJGameManager.manager.ChangeCharacter();
    }

}
