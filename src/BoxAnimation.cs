/*
 * Forwards a pointer click on this object to the parent's TreasuresLayer, which shows the next
 * award, unless SetInteractable last received zero or less.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BoxAnimation : MonoBehaviour, IPointerClickHandler 
{
    bool m_clickable = true;
    public void SetInteractable(int enabled)
    {
        m_clickable = enabled > 0;
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        if (m_clickable)
        {
            gameObject.transform.parent.GetComponent<TreasuresLayer>().ShowNextAward();
        }
    }
    void Start()
    {

    }

    void Update()
    {

    }
}
