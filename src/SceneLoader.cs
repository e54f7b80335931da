/*
 * Loads a scene asynchronously behind a loading panel with a progress slider. LoadScene creates
 * the panel once from prefabs/publicUI/Panel_loading under the UI root and keeps it in s_instance
 * until the panel is destroyed. Load holds back scene activation and moves the slider one step per
 * frame toward the reported progress. It then fills the slider to 100 and only afterwards lets the
 * scene activate.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

using UnityEngine.UI;

public class SceneLoader : MonoBehaviour {
	private	static	SceneLoader		s_instance = null;

	private Slider					m_slider;
	private AsyncOperation			async;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static void LoadScene(string name)
	{
		if (s_instance == null) {
			var loaderTemplate = Resources.Load<GameObject> ("prefabs/publicUI/Panel_loading");
			var loader = GameObject.Instantiate (loaderTemplate);
			loader.transform.SetParent (PublicUI.GetUIRoot ().transform, false);
			loader.SetActive (true);
			s_instance = loader.GetComponent<SceneLoader> ();
		}

		s_instance.StartLoadScene (name);
	}

	public	void 	StartLoadScene(string name)
	{
		m_slider = transform.Find ("Slider").GetComponent<Slider> ();
		m_slider.value = 0;
		StartCoroutine (Load (name));
	}

	IEnumerator Load(string name)
	{
		int displayProgress = 0;
		int toProgress = 0;

		AsyncOperation op = SceneManager.LoadSceneAsync(name);
		op.allowSceneActivation = false;
		// With activation held back, Unity's progress stops at 0.9, so this loop ends there; the
		// displayed value moves one unit per frame and can lag behind.
		while (op.progress < 0.9f) {
			toProgress = (int)(op.progress * 100);
			while (displayProgress < toProgress) {
				displayProgress += 1;
				m_slider.value = displayProgress;
				yield return new WaitForEndOfFrame();
			}
			yield return null;
		}

		toProgress = 100;
		// Steps of 3 can overshoot: from 89 the value goes 92, 95, 98, 101.
		while (displayProgress < toProgress) {
			displayProgress += 3;
			m_slider.value = displayProgress;
			yield return new WaitForEndOfFrame();
		}

		op.allowSceneActivation = true;
	}

	void OnDestroy()
	{
		// Clearing the reference makes a later LoadScene create a new panel.
		s_instance = null;
	}
}
