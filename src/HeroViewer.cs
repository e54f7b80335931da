/*
 * Opens the hero panel by dispatching SHOW_HEROPANEL on click, but ignores the click that ends a
 * drag; the drag flag clears on that click or when the pointer enters again.
 */
using MainLogic;
using UnityEngine;
using UnityEngine.EventSystems;

public class HeroViewer : LobbyEventUI, IPointerClickHandler, IDragHandler, IPointerEnterHandler
{
    void Start()
    {
    }

    void Update()
    {
    }

    void Awake()
    {
    }
    bool m_draged;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (m_draged) { m_draged = false; return; }
        DispatchEvent(EventName.SHOW_HEROPANEL, null);
    }

    public void OnDrag(PointerEventData eventData)
    {
        m_draged = true; 
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        m_draged = false;
    }
}
