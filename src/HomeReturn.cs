/*
 * Wires two child buttons: return hides this object's parent, then invokes m_onReturn, and home
 * dispatches SHOW_HOME, then invokes m_onHome. Both events are optional and skipped when null.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class HomeReturn : LobbyEventUI
{
    public UnityEvent m_onReturn;
    public UnityEvent m_onHome;
    // Use this for initialization
    void Start()
    {
    }

    void Update()
    {
    }

    void Awake()
    {
        transform.Find("Button_return").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            transform.parent.gameObject.SetActive(false);
            if(m_onReturn != null)
            {
                m_onReturn.Invoke();
            }
        });

        transform.Find("Button_home").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            DispatchEvent(EventName.SHOW_HOME, null);
            if (m_onHome != null)
            {
                m_onHome.Invoke();
            }
        });
    }
}
