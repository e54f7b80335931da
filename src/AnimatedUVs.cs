/*
 * Scrolls a texture on one material of this object's renderer by adding uvAnimationRate times
 * frame time to an offset every frame, and lets callers set that texture's scale.
 */
using UnityEngine;

public class AnimatedUVs : MonoBehaviour {
	public int materialIndex = 1;
	public Vector2 uvAnimationRate = new Vector2( 1.0f, 0.0f );
	public string textureName = "_MainTex";

	Vector2 uvOffset = Vector2.zero;

	void LateUpdate() 
	{
		// The offset keeps growing even while the renderer is disabled, so scrolling resumes from
		// its advanced position.
		uvOffset += ( uvAnimationRate * Time.deltaTime );
		Renderer renderer = gameObject.GetComponent<Renderer>();
		if( renderer.enabled )
		{
			renderer.materials[ materialIndex ].SetTextureOffset( textureName, uvOffset );
		}
	}

    public void SetUVScale(float x, float y)
    {
        Renderer renderer = gameObject.GetComponent<Renderer>();
        renderer.materials[materialIndex].SetTextureScale(textureName, new Vector2(x, y));
    }
}
