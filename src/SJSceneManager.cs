/*
 * Scene-wide controller reached through the static sceneManager: it reloads the scene, quits to
 * build index 0 or goes to the next scene, and swaps UI panels for level completion and the
 * example view. On completion it also enables all ColorCurves overrides on the volume tagged
 * Post-precessing, found at Start along with the object tagged Joystick.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;

public class SJSceneManager : MonoBehaviour
{
    //在这里管理场景
    [SerializeField] private GameObject normalUI;
    [SerializeField] private GameObject compImages;
    [SerializeField] private GameObject gonext;
    [SerializeField] private RawImage example;

    private GameObject joystick;

    //和背景色彩变化相关的变量
    private Volume volume;
    private ColorCurves cc;
    private const float V = 0.5f;

    public static SJSceneManager sceneManager;
    private void Awake()
    {
        // A destroyed earlier instance tests as null in Unity, so after a scene reload the new one
        // takes over.
        if (!sceneManager)
        {
            sceneManager=this;
        }
    }
    void Start()
    {
        //色彩变化
        volume = GameObject.FindGameObjectWithTag("Post-precessing").GetComponent<Volume>();
        // cc stays null if the profile has no ColorCurves.
        volume.profile.TryGet<ColorCurves>(out cc);

        joystick=GameObject.FindGameObjectWithTag("Joystick");
    }  
    
    //退出游戏
    public void QuitScene()
    {
        SceneManager.LoadScene(0);
    }
    //重新开始当前场景
    public void ReStart()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    //跳到下一个场景
    public void GoNextScene()
    {
        // E.g. from build index 2 it loads 3; a next scene must exist in the build list.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
     //全部关卡通关后的展示效果
    public void AllMissionComp()
    {
        cc.SetAllOverridesTo(true);
        normalUI.SetActive(false);
        joystick.SetActive(false);
        compImages.SetActive(true);
        // Unlike MissionComp, the final screen also hides the go-next object.
        gonext.SetActive(false);
    }
    //每个关卡通关后的展示效果
    public void MissionComp()
    {
        cc.SetAllOverridesTo(true);
        joystick.SetActive(false);
        normalUI.SetActive(false);
        compImages.SetActive(true);
    }
    public void ShowExample()
    {
        normalUI.SetActive(false);
        example.gameObject.SetActive(true);
    }
    public void CloseExample()
    {
        normalUI.SetActive(true);
        example.gameObject.SetActive(false);
    }
}
