/*
 * Shows a waiting overlay that stays invisible and click-through for delay seconds, then becomes
 * visible and blocks clicks until time seconds after Show, then hides itself and calls the timeout
 * callback. Show stops any running wait, so only the latest call's timer and callback apply. Stop
 * cancels the timer without hiding the overlay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HoldOn : MonoBehaviour {
	private System.Action m_onTimeOunt;

	private Coroutine	m_wait;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Show(float delay, float time, string str = "", System.Action onTimeOut = null)
	{
		gameObject.SetActive (true);

		CanvasGroup cg = GetComponent<CanvasGroup> ();
		cg.alpha = 0;
		cg.blocksRaycasts = false;

		if (m_wait != null)
			StopCoroutine (m_wait);

		var text = GetComponentInChildren<Text> ();
		text.text = str;

		m_onTimeOunt = onTimeOut;

		m_wait = StartCoroutine (Hold (delay, time));
	}

	IEnumerator Hold(float delay, float time)
	{
		// One frame is subtracted; with a delay of one frame or less the overlay is shown at once,
		// before the first yield.
		if (delay > Time.deltaTime) {
			yield return new WaitForSeconds (delay - Time.deltaTime);
		}

		CanvasGroup cg = GetComponent<CanvasGroup> ();
		cg.alpha = 1;
		cg.blocksRaycasts = true;

		// time counts from Show, so delay 1 and time 5 keep the overlay visible for 4 seconds.
		yield return new WaitForSeconds (time - delay);
		Debug.Log ("Hold time out!");
		gameObject.SetActive (false); 
		if (m_onTimeOunt != null) 
			m_onTimeOunt ();
	}

	public void Stop()
	{
		if (m_wait != null)
			StopCoroutine (m_wait);
	}
}
