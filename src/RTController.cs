using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the hero camera rendering for only five frames after a reset, then switches it off.
/// </summary>
public class RTController : MonoBehaviour
{   
    private int framesLeft = 5;
	// Use this for initialization
	void Start()
    {
		
	}
	
	// Update is called once per frame
	void Update()
    {
        framesLeft = framesLeft-1;
        // The check is == rather than <=, so the camera is disabled only once, and the counter
        // keeps going negative until the next reset.
        if (framesLeft == 0)
            this.transform.Find("Camera_hero").GetComponent<Camera>().enabled=false;
	}
    public void ResetCount() 
    {
        this.transform.Find("Camera_hero").GetComponent<Camera>().enabled = true;
        this.framesLeft=5;
    }
}
