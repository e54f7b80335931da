/*
 * One toast message that fades in over 0.5 s, stays for 1 s, fades out over 0.5 s, then
 * deactivates, clears busy and reports completion. It starts 50 units above s_basePos, and MoveUp
 * raises it by n of its own heights so newer toasts fit below. The busy flag lets a pool pick idle
 * instances, and the destroy callback tells the owner when the toast is gone.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class Toast : MonoBehaviour {
	private	static	Vector3	s_basePos = new Vector3(0, 200, 0);
	private	Text	m_text;
	private Action<GameObject>	m_onDestroy;
	private	bool	m_busy;
	private DG.Tweening.Tweener	m_moveAction;

	public	bool	busy { get { return m_busy; } }

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public	void	SetOnDestroyCallback(Action<GameObject> onDestroy)
	{
		m_onDestroy = onDestroy;
	}

	public	void	MoveUp(int n)
	{
		if (m_moveAction != null)
			m_moveAction.Kill ();
		// The previous move is killed so tweens do not compete. With a height of 40 and n of 2,
		// the target y is 200 + 50 + 80 = 330, reached over 0.2 s.
		m_moveAction = transform.DOLocalMoveY (s_basePos.y + 50 + GetComponent<RectTransform> ().rect.height * n, 0.1f * n);
	}

	public	void	ShowTips(string msg, Action<Toast> onComplete = null)
	{
		if (m_text == null) {
			m_text = transform.Find ("Text").GetComponent<Text> ();
		}

		gameObject.SetActive (true);

		m_text.text = msg;

		m_busy = true;

		CanvasGroup cg = GetComponent<CanvasGroup> ();
		cg.alpha = 0;
		// Resets the position on each show, undoing any earlier MoveUp.
		transform.localPosition = new Vector3 (s_basePos.x, s_basePos.y + 50, s_basePos.z);

		var seq = DG.Tweening.DOTween.Sequence ();

		var fadein = cg.DOFade (1, 0.5f);

		var fadeout = cg.DOFade (0, 0.5f);
		// The fade-in starts at time 0, the interval follows it, and the fade-out runs last, for 2
		// s in total.
		seq.Join(fadein);
		seq.AppendInterval (1f);
		seq.Append (fadeout);

		seq.OnComplete (() => {
			gameObject.SetActive(false);
			m_busy = false;

			// Kills any MoveUp tween still running, without completing it, so a reused toast does
			// not keep moving.
			transform.DOKill(false);

			if (onComplete != null) {
				onComplete(this);
			}
		});
	}

	void OnDestroy()
	{
		if (m_onDestroy != null) {
			m_onDestroy(gameObject);
		}
	}
}
