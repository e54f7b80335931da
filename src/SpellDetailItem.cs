/*
 * Fills one row of a spell's detail list and, when the detail carries extra text, lets the row
 * toggle a popup showing it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpellDetailItem : LobbyEventUI
{
    void Start()
    {

    }

    void Update()
    {

    }

    private void HideExt(object obj)
    {
        var extr = transform.Find("Extral");
        extr.gameObject.SetActive(false);
    }

    public void LoadDetail(SpellConfig.SpellDetail detail)
    {
        var iconImage = transform.Find("icon").GetComponent<Image>();
        iconImage.sprite = Resources.Load<Sprite>(detail.icon);
        var titleText = transform.Find("Title").GetComponent<Text>();
        titleText.text = detail.title;
        var descText = transform.Find("Desc").GetComponent<Text>();
        descText.text = detail.desc;

        var extr = transform.Find("Extral");
        extr.gameObject.SetActive(false);
        // Searching with includeInactive set finds the Text even though the popup was deactivated
        // just above; best-fit sizing is used only for English.
        extr.GetComponentInChildren<Text>(true).text = detail.extr;
        extr.GetComponentInChildren<Text>(true).resizeTextForBestFit = AppConfig.language == AppConfig.Language.English;
        transform.Find("Detail").gameObject.SetActive(detail.extr != null);
        var btn = this.GetComponent<Button>();
        btn.onClick.RemoveAllListeners();
        // Each click toggles the popup and hands it to FullScreenCover so the next click elsewhere
        // hides it. With no extra text, the "Detail" marker is hidden and the button disabled.
        btn.onClick.AddListener(() =>
        {
            extr.gameObject.SetActive(!extr.gameObject.activeSelf);
            DispatchEvent(EventName.SHOW_FULLSCREEN_HIDE, extr.gameObject);
        });
        btn.enabled = detail.extr != null;
    }
}
