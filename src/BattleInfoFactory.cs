/*
 * Clones this component's own GameObject as a battle info badge, loads a sprite for it by name
 * from Resources, and can show a value label beside the image. The type argument picks either the
 * upper or the lower text child, and the image and label positions are then offset horizontally
 * around the badge's origin. The clone is returned active.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleInfoFactory : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
		
	}
	
	/// <summary>
	/// A null type shows the image only, 0 uses info_valueup, and any other value uses
	/// info_valuedown. A non-null type needs a non-null value.
	/// </summary>
	public GameObject SetInfo(string name, int? type = null, string value=null){
        // Copies this object, so it must have children named info_img, info_valueup and
        // info_valuedown.
        GameObject obj = Instantiate(gameObject);
        Image info_img = obj.transform.Find("info_img").GetComponent<Image>();
        Text info_valueup= obj.transform.Find("info_valueup").GetComponent<Text>();
        Text info_valuedown = obj.transform.Find("info_valuedown").GetComponent<Text>();
        info_img.sprite = Resources.Load<Sprite>(string.Format("BattleRes/UI/BatteInfo/{0}",name));
        // Sets sizeDelta to the sprite's pixel size, which the offsets below read.
        info_img.SetNativeSize();
        obj.SetActive(true);
        if (type==null)
        {
            
            info_img.transform.localPosition = new Vector3(info_img.transform.GetComponent<RectTransform>().sizeDelta.x / 2, 0, 0);
            info_valueup.gameObject.SetActive(false);
            info_valuedown.gameObject.SetActive(false);
        }
        else if (type==0)
        {
            info_valueup.gameObject.SetActive(true);
            info_valuedown.gameObject.SetActive(false);

            info_valueup.text=value.ToString();
            float v=LayoutUtility.GetPreferredWidth(info_valueup.transform.GetComponent<RectTransform>());

            // With an image 100 wide and text 50 wide: sum is 180, average is 90 and dis is 10, so
            // the image goes to x=10 and the text to x=40.
            float sum = (info_img.transform.GetComponent<RectTransform>().sizeDelta.x+v+30);

            float average = sum / 2;
            float dis = info_img.transform.GetComponent<RectTransform>().sizeDelta.x - average;
            
            info_img.transform.localPosition = new Vector3(info_img.transform.GetComponent<RectTransform>().sizeDelta.x - average, 0, 0);
            info_valueup.transform.localPosition = new Vector3(30 + dis, 0, 0);
        }
        else
        {
            info_valueup.gameObject.SetActive(false);
            info_valuedown.gameObject.SetActive(true);

            info_valuedown.text = value.ToString();
            float v = LayoutUtility.GetPreferredWidth(info_valuedown.transform.GetComponent<RectTransform>());

            float sum = (info_img.transform.GetComponent<RectTransform>().sizeDelta.x + v+30);

            float average = sum / 2;
            float dis = info_img.transform.GetComponent<RectTransform>().sizeDelta.x - average;

            // Same offsets as the upper-text branch, applied to the lower label.
            info_img.transform.localPosition = new Vector3(info_img.transform.GetComponent<RectTransform>().sizeDelta.x - average, 0, 0);
            info_valuedown.transform.localPosition = new Vector3(30 + dis, 0, 0);
        }
        return obj;
	}
}
