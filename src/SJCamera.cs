/*
 * Keeps the camera at a fixed offset from a followed target, captured in Start as the starting gap
 * to the Player-tagged object. LateUpdate places the camera at target plus offset, except while
 * MoveTarget glides to a newly set target. During that glide the moveTotarget flag suspends
 * following. CameraFade separately darkens a RawImage to black and back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SJCamera : MonoBehaviour
{
    [SerializeField] private float seeangle = 0.2f;
    [SerializeField] private float fadeSpeed = 1f;
    private Transform player;
    [HideInInspector]
    public Transform target;
    [SerializeField] private RawImage rawImage;

    private float currentAngle;
    private float currentMoveTime;

    private Vector3 offset;
    [HideInInspector]
    public bool moveTotarget;
    [HideInInspector]
    public bool suitAngle;


    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        offset = transform.position - player.position;

        target = player;
    }

    public void ChangeTarget(SJCharacter trans)
    {
        target = trans.transform;
        // Stopping by name before restarting keeps two glides from running at once when targets
        // change quickly. Stopping by string works only because the coroutine is started by
        // string.
        StopCoroutine("MoveTarget");
        StartCoroutine("MoveTarget");
    }

    private void LateUpdate()
    {
        if (target && !moveTotarget)
        {
            FollowTarget();
        }
    }

    private void FollowTarget()
    {
        currentAngle = Vector3.Angle(transform.forward, target.position - transform.position);
        // The camera is repositioned only when the target lies more than seeangle degrees off its
        // forward axis. Vector3.Angle gives 0 to 180 degrees.
        if (currentAngle > seeangle)
        {
            transform.position = target.position + offset;
        }
    }

    public void CameraFade()
    {
        StartCoroutine("FadeOutAndIn");
    }

    IEnumerator FadeOutAndIn()
    {
        Debug.Log("raw run");
        rawImage.color = Color.clear;
        rawImage.gameObject.SetActive(true);

        // Lerping by a fraction each frame approaches black without reaching it, so the loop stops
        // at alpha 0.98 rather than 1. The fade back runs at twice the rate and ends below alpha
        // 0.1, after which the image is hidden.
        while (rawImage.color.a < 0.98f)
        {
            rawImage.color = Color.Lerp(rawImage.color, Color.black, fadeSpeed * Time.deltaTime);
            yield return Time.deltaTime;
        }

        while (rawImage.color.a >= 0.1f)
        {
            rawImage.color = Color.Lerp(rawImage.color, Color.clear, 2 *fadeSpeed * Time.deltaTime);
            yield return Time.deltaTime;
        }

        rawImage.gameObject.SetActive(false);

        StopCoroutine("FadeOutAndIn");
    }

    IEnumerator MoveTarget()
    {
        currentMoveTime = 0;

        // Speed is chosen so the gap would close in cameraMoveTime (0.6 s) at its start rate; e.g.
        // 3 units apart gives 5 units/s.
        float moveSpeed = Vector3.Distance(this.transform.position, target.position + offset) / SJGameManager.cameraMoveTime;

        moveTotarget = true;
        while (currentMoveTime < SJGameManager.cameraMoveTime)
        {
            transform.position = Vector3.MoveTowards(this.transform.position, target.position + offset, moveSpeed * Time.deltaTime);
            currentMoveTime += Time.deltaTime;

            yield return Time.deltaTime;
        }
        // A goal that moves during the glide isn't reached at the start speed, so the offset
        // position is set outright at the end.
        transform.position = target.position + offset;
        moveTotarget = false;

        StopCoroutine("MoveTarget");
    }
}
