/*
 * Drives the title menu. It stores the count of unlocked scenes in PlayerPrefs under "Scene",
 * seeding it to 1 on first run. On scene selection it shows that many scene buttons plus a
 * matching sprite. Each scene button loads the scene whose name equals the button's object name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SJDataManagger : MonoBehaviour
{
    [SerializeField] private Sprite[] sprites;
    [SerializeField] GameObject welcome;
    [SerializeField] GameObject scenes;
    [SerializeField] GameObject sceneBack;
    [SerializeField] Image image;

    public const string playerpreScene = "Scene";

    void Awake()
    {
        AddListenerGroup();
    }

    void Start()
    {
        LoadData();
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void ChoseScene()
    {
        int maxScene = PlayerPrefs.GetInt(playerpreScene);
        Debug.Log(maxScene);
        welcome.SetActive(false);
        scenes.SetActive(true);
        sceneBack.SetActive(true);
        // The sprite index is the unlock count itself, so sprites needs an entry at the highest
        // stored count. For example, a count of 2 uses sprites[2] and enables children 0 and 1.
        image.sprite = sprites[maxScene];

        for(int i = 0;i < maxScene; i++)
        {
            scenes.transform.GetChild(i).gameObject.SetActive(true);
        }
    }

    public void QuitToWelcome()
    {
        welcome.SetActive(true);
        for(int i = 0; i < scenes.transform.childCount; i++)
        {
            scenes.transform.GetChild(i).gameObject.SetActive(false);
        }
        scenes.SetActive(false);
        sceneBack.SetActive(false);
        image.sprite = sprites[0];
    }

    void AddListenerGroup()
    {
        for (int i = 0; i < scenes.transform.childCount; i++)
        {
            Debug.Log(scenes.transform.GetChild(i).name + "    " + i);
            Button b = scenes.transform.GetChild(i).GetComponent<Button>();
            // b is declared inside the loop, so each listener captures its own button rather than
            // the last one.
            b.onClick.AddListener(() =>
                {
                    LoadLevel(b.name);
                }
            );
        }
    }

    void LoadLevel(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    void LoadData()
    {
        if (PlayerPrefs.GetInt(playerpreScene) <= 0)
        {
            PlayerPrefs.SetInt(playerpreScene, 1);
            Debug.Log(PlayerPrefs.GetInt(playerpreScene));
        }
    }
}
