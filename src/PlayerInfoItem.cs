/*
 * Fills one player row with the level as "L" followed by the number, an icon loaded from Resources
 * under pictures/HeroIcon by the player's default hero id, and the nickname.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerInfoItem : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void LoadPlayerInfo(MainLogic.PlayerInfo player)
    {
        Text txtLevel = transform.Find("Level").GetComponent<Text>();
        Image icon = transform.Find("Icon").GetComponent<Image>();
        Text txtNickname = transform.Find("Nickname").GetComponent<Text>();

        txtLevel.text = string.Format("L{0}", player.level);
        icon.sprite = Resources.Load<Sprite>(string.Format("pictures/HeroIcon/{0}", player.defaultHeroID));
        txtNickname.text = player.name;
    }

}
