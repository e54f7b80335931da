/*
 * Swaps an Image's sprite for one taken from a resource-loaded sprite atlas when the configured
 * language is Chinese, doing so at Start or whenever Reset is called again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;

[RequireComponent(typeof(Image))]
public class ImageAdapter : MonoBehaviour 
{
    public string atlasCnPath = string.Empty;
    public string spriteCnName = string.Empty;

	void Awake() 
    {
       
	}

    void Start()
    {
        Reset();
    }

    void Update () 
    {
	}

    public void Reset()
    {
        Image image = gameObject.GetComponent<Image>();
        // Both names must be set; otherwise the image keeps its existing sprite.
        if (image != null && this.atlasCnPath != string.Empty && this.spriteCnName != string.Empty)
        {
            SpriteAtlas spriteAtlasCn = Resources.Load<SpriteAtlas>(this.atlasCnPath);
            
            string curLanguage = SettingReader.ScriptableObject.Language.ToString().ToLower();

            if (curLanguage == "chinese")
            {
                image.sprite = spriteAtlasCn.GetSprite(this.spriteCnName); 
            }
        }
    }
}
