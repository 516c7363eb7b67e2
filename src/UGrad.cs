/*
 * A draggable UI slot that holds collected balloons as its children and shows their count with the
 * numbers sprite indexed by childCount. GetOneItem parks a balloon under the slot, jumps the slot
 * to the balloon's screen position and lets ActIt fly it home. Dragging the slot and releasing
 * over a collider tagged Mechanism on layer Drag3D hands the first child balloon to that object's
 * Switch. state runs the cycle Idle, Dragging, Moving, Idle, and ActIt refreshes the count on
 * arrival.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UGrad : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    UIState state = UIState.Idle;
    RectTransform m_rt;
    [SerializeField]
    float lerp = 0.1f;
    Vector3 startposition;

    Camera main;

    [SerializeField]
    Image number;
    [SerializeField]
    Sprite[] numbers;

    public static UGrad grad;

    AudioSource audioSource;

    private void Awake()
    {
        m_rt = transform.GetComponent<RectTransform>();
        startposition = m_rt.localPosition;
        main = Camera.main;

        // Only the first UGrad to wake becomes the static grad; later ones run but are not
        // registered.
        if(!grad)
        {
            grad = this;
        }

        audioSource = GetComponent<AudioSource>();

    }

    private void Start()
    {
        SetUI();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // A drag that begins while the slot is still flying back is ignored.
        if (state == UIState.Idle)
        {
            state = UIState.Dragging;
            number.gameObject.SetActive(false);
            //일단 처음 드래그한 곳으로 이동
            Vector3 worldPoint;
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(m_rt, eventData.position, eventData.pressEventCamera, out worldPoint))
            {
                m_rt.position = worldPoint;
            }
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector3 worldPoint;
        if (state == UIState.Dragging && RectTransformUtility.ScreenPointToWorldPointInRectangle(m_rt, eventData.position, eventData.pressEventCamera, out worldPoint))
        {
            m_rt.position = worldPoint;
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // A drag ignored at its start drops nothing and leaves the fly-back running.
        if (state != UIState.Dragging) return;
        RaycastHit hit;

        // A drop needs at least one child balloon; the ray reaches 100 units from Camera.main.
        if (transform.childCount > 0 && Physics.Raycast(Camera.main.ScreenPointToRay(eventData.position), out hit, 100f, LayerMask.GetMask("Drag3D")))
        {
            if (hit.transform.tag == "Mechanism")
            {
                SetBallon(hit);
            }
        }
        // The slot flies back whether or not a balloon was dropped.
        state = UIState.Moving;
        StartCoroutine("ActIt");
    }

    private void SetBallon(RaycastHit hit)
    {
        SJBalloon balloon = transform.GetChild(0).GetComponent<SJBalloon>();
        balloon.transform.position = hit.point;
        hit.collider.GetComponent<Switch>().MountBalloon(balloon);
    }

    public void GetOneItem(SJBalloon item)
    {
        if(audioSource.isPlaying)
        {
            audioSource.Stop();
        }
        audioSource.Play();
        Vector3 myPos = RectTransformUtility.WorldToScreenPoint(main, item.transform.position);
        m_rt.position = myPos;
        item.gameObject.SetActive(false);
        // Reparenting makes the balloon count toward childCount, which SetUI uses as the sprite
        // index.
        item.transform.parent = transform;
        item.transform.localPosition = Vector3.zero;
        state = UIState.Moving;
        number.gameObject.SetActive(false);
        StartCoroutine("ActIt");
    }

    System.Collections.IEnumerator ActIt()
    {
        if (state != UIState.Moving)
        {
            yield return 0;
        }

        // Each frame covers the fraction lerp of the remaining gap: with 0.1, a gap of 100 shrinks
        // to 90, then 81, until it falls within 10 units and snaps.
        while (Vector3.Distance(m_rt.localPosition, startposition) > 10f)
        {
            m_rt.localPosition = Vector3.Lerp(m_rt.localPosition, startposition, lerp);
            yield return Time.deltaTime;
        }

        m_rt.localPosition = startposition;
        state = UIState.Idle;
        SetUI();
        StopCoroutine("ActIt");
    }

    public void SetUI()
    {
        // numbers needs one sprite for every possible child count, starting at zero.
        number.sprite = numbers[transform.childCount];
        number.gameObject.SetActive(true);
    }

}
