/*
 * Level-completion trigger: a Player collision plays the cheer animation and sound, then shows the
 * final or per-level completion UI.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SJTower : MonoBehaviour
{
    //这是通关的触发器，舰长到达这里，就会通关，并展示UI
    
    SJCharacterAnim sj;//舰长上下半身动作组件

    [SerializeField] private bool final;//是否是最后一关的触发器
    private AudioSource audioSource;
    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }
    void OnCollisionEnter(Collision collision)
    {
        if(collision.transform.tag != "Player") return;
        sj=collision.transform.GetComponent<SJCharacterAnim>();
        sj.Cheer();//播放欢呼动作
        audioSource.Play();
        if (final == true)
        {
            SJSceneManager.sceneManager.AllMissionComp();
        }
        else
        {
            // Progress rises only when this scene is the highest unlocked, e.g. saved 3 while
            // finishing scene 3 stores 4, and finishing scene 1 leaves 3.
            if(PlayerPrefs.GetInt("Scene") == SceneManager.GetActiveScene().buildIndex)
            {
                PlayerPrefs.SetInt("Scene", SceneManager.GetActiveScene().buildIndex + 1);
            }
            SJSceneManager.sceneManager.MissionComp();
        }
    }
}
