/*
 * Coordinates switching between the player characters found as children of the PlayerParent
 * object, with the camera following whichever one is active. The first switch spawns a ghost: the
 * second character appears at the first one's position, with a pooled particle effect and a sound.
 * Update then watches the gap between the two. Once that gap has grown to maxCharacterDistance and
 * shrunk back below it, the ghost is hidden, control and camera return to character 0, and the UI
 * sprite resets.
 */
using UnityEngine;
using UnityEngine.UI;

public class SJGameManager : MonoBehaviour
{
    public const float smoothTime = 0.2f;
    public const string Mechanism = "Mechanism";
    public const string terrianTag = "Terrian";
    public const float cameraMoveTime = 0.6f;
    public const string playerTag = "Player";
    public const string changeCharacterUITag = "ChangeCharacterButton";
    

    private int characterIndex;

    private SJCamera camr;

    private UGrad grad;
    private SJCharacter[] characters;
    private Transform playerParent;

    /// <summary>
    /// Static reference assigned in Awake; if several managers exist, the last one to run Awake is
    /// the one stored.
    /// </summary>
    public static SJGameManager manager;

    [SerializeField] private Sprite[] characterChangeUISprits;
    [SerializeField] private Image characterChangeUI;

    private Vector3 changePosition;

    [SerializeField] private float maxCharacterDistance = 1f;
    [HideInInspector]
    public bool ghosting;
    private bool checkingDis;
    private int savedCharacterIndex;

    private AudioSource audioSource;
    [SerializeField] AudioClip ghostShow;
    [SerializeField] AudioClip ghostHide;

    [SerializeField] string ghostShowVFXName;
    [SerializeField] string ghostHideVFXName;


    void Awake()
    {
        camr = Camera.main.GetComponent<SJCamera>();

        foreach (Transform trans in transform)
        {
            if (trans.CompareTag("UGrad"))
            {
                grad = trans.GetComponent<UGrad>();
            }
        }

        manager = this;

        audioSource = GetComponent<AudioSource>();
    }

    void Start()
    {
        playerParent = GameObject.FindGameObjectWithTag("PlayerParent").transform;
        characters = new SJCharacter[playerParent.childCount];

        for (int i = 0; i < playerParent.childCount; i++)
        {
            characters[i] = playerParent.GetChild(i).GetComponent<SJCharacter>();
        }
    }

    public void ChangeCharacter()
    {
        // Switching is ignored while the camera glide from a previous switch is still running.
        if (!camr.moveTotarget)
        {
            if (!ghosting)
            {
                // The effect's ParticleSystem is read from the pooled object's first child, so the
                // pooled prefab must have one there.
                ParticleSystem ps = ObjectPool.GetInstance().GetObj(ghostShowVFXName).transform.GetChild(0).GetComponent<ParticleSystem>();
                ps.transform.position = characters[0].transform.position;
                ps.Play();
                changePosition = characters[0].transform.position;
                characters[1].transform.position = changePosition;
                characters[1].gameObject.SetActive(true);
                ghosting = true;
                audioSource.clip = ghostShow;
                audioSource.Play();
            }
            
            characters[characterIndex].DissableIt();
            characterIndex++;
            // The index wraps with modulo; with two characters it alternates 0, 1, 0.
            characterIndex %= characters.Length;
            characters[characterIndex].Able();
            camr.ChangeTarget(characters[characterIndex]);
            characterChangeUI.sprite = characterChangeUISprits[characterIndex];
        }
    }

    private void Update()
    {
        if (ghosting)
        {
            // checkingDis arms only after the characters first separate to maxCharacterDistance,
            // so the ghost isn't merged back at once while both stand at the spawn point.
            if(Vector3.Distance(characters[0].transform.position, characters[1].transform.position) >= maxCharacterDistance && !checkingDis)
            {
                checkingDis = true;
            }
            if (checkingDis && Vector3.Distance(characters[0].transform.position, characters[1].transform.position) < maxCharacterDistance)
            {
                ParticleSystem ps = ObjectPool.GetInstance().GetObj(ghostHideVFXName).transform.GetChild(0).GetComponent<ParticleSystem>();
                ps.transform.position = characters[0].transform.position;
                ps.Play();
                audioSource.clip = ghostHide;
                audioSource.Play();
                ghosting = false;
                checkingDis = false;
                characterChangeUI.sprite = characterChangeUISprits[0];
                characters[1].DissableIt();
                characters[1].gameObject.SetActive(false);
                characters[0].Able();
                // Resetting to 0 makes the next ChangeCharacter call spawn the ghost from
                // character 0 again and move control to 1.
                characterIndex = 0;
                camr.ChangeTarget(characters[0]);
            }
        }
    }

    public void CameraMoveFinish(SJCharacter sjc)
    {

    }

    public void CharacterDead()
    {
        camr.CameraFade();
        // Re-targeting the current character restarts the camera glide alongside the fade.
        camr.ChangeTarget(characters[characterIndex]);
    }
}
