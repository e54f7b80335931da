/*
 * A dialog with a message and one or two buttons, located through the child paths "Buttons/Sure",
 * "Buttons/Cancel" and "Text". Show rewires the buttons on each call, so a click first hides the
 * box and then runs the caller's action. The second button appears only when a callback for it is
 * given. The destroy callback lets an owner drop its reference to the box.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class MessageBox : MonoBehaviour {
	private System.Action<GameObject>	m_onDestroy;
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void Show(string strMsg, UnityAction onBtn1 = null, UnityAction onBtn2 = null, string str1 = "Sure", string str2 = "Cancel")
	{
		var btn1 = transform.Find ("Buttons/Sure").GetComponent<Button> ();
		// Clears handlers from earlier Show calls so they do not fire again.
		btn1.onClick.RemoveAllListeners ();
		btn1.onClick.AddListener (() => {
			gameObject.SetActive (false);
		});
		if (onBtn1 != null)
			btn1.onClick.AddListener (onBtn1);
		
		btn1.GetComponentInChildren<Text> (true).text = str1;
		
		var btn2 = transform.Find ("Buttons/Cancel").GetComponent<Button> ();
		if (onBtn2 != null) {
			btn2.gameObject.SetActive (true);
			btn2.onClick.RemoveAllListeners ();
			btn2.onClick.AddListener (() => {
				gameObject.SetActive (false);
			});
			
			btn2.onClick.AddListener (onBtn2);
			
			btn2.GetComponentInChildren<Text> (true).text = str2;
		} else {
			btn2.gameObject.SetActive (false);
		}
		
		var text = transform.Find ("Text").GetComponent<Text> ();
		text.text = strMsg;
		
		// Moving it to the last sibling draws it above the other children of its parent.
		transform.SetAsLastSibling ();
		
		gameObject.SetActive (true);
	}
	
	public	void	SetOnDestroyCallback(System.Action<GameObject> onDestroy)
	{
		m_onDestroy = onDestroy;
	}
	
	void OnDestroy()
	{
		if (m_onDestroy != null) {
			m_onDestroy (gameObject);
		}
	}

}
