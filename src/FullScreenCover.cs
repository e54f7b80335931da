/*
 * An invisible click catcher that closes one popup. The SHOW_FULLSCREEN_HIDE event activates the
 * cover and records the GameObject sent with it. The next click anywhere is forwarded to the UI
 * underneath, and then both the cover and that object are hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class FullScreenCover : LobbyEventUI, IPointerClickHandler
{

    private GameObject m_objectToHide;
    public bool PenetrateOneLayer = true;

    public void OnPointerClick(PointerEventData eventData)
    {
        this.PassEvent<IPointerClickHandler>(eventData, ExecuteEvents.pointerClickHandler);

        gameObject.SetActive(false);
        m_objectToHide.SetActive(false);
        m_objectToHide = null;
    }

    public void PassEvent<T>(PointerEventData data, ExecuteEvents.EventFunction<T> function)
        where T : IEventSystemHandler
    {
        List<RaycastResult> results = new List<RaycastResult>();

        EventSystem.current.RaycastAll(data, results);
        GameObject current = data.pointerCurrentRaycast.gameObject;

        for (int i = 0; i < results.Count; i++)
        {
            // The cover's own hit is skipped. With PenetrateOneLayer set, only the first other hit
            // in the depth-sorted list gets the click; otherwise every hit beneath does.
            if (current != results[i].gameObject)
            {
                ExecuteEvents.ExecuteHierarchy(results[i].gameObject, data, function);
                if (PenetrateOneLayer)
                    break;
            }
        }
    }

    void Start()
    {

    }

    void Update()
    {

    }

    private void Awake()
    {
        gameObject.SetActive(false);

        ListenEvent(EventName.SHOW_FULLSCREEN_HIDE, Show);
    }

    private void Show(object obj)
    {
        gameObject.SetActive(true);
        m_objectToHide = (GameObject)obj;
    }
}
