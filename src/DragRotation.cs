using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Turns the object shown in a preview around its vertical axis as the finger drags across the
/// preview; m_horizontal off holds it still.
/// </summary>
public class DragRotation : MonoBehaviour, IDragHandler
{
    public GameObject m_rotateObject;
    public bool m_horizontal = true;
    public float m_speed = 0.5f;

    public void OnDrag(PointerEventData eventData)
    {
        if (m_rotateObject == null || !m_horizontal)
            return;
        m_rotateObject.transform.Rotate(Vector3.up, -eventData.delta.x * m_speed, Space.World);
    }
}
