/*
 * Shows a popup listing the current room's spells, opened by the SHOW_SKILLINFO event. Start
 * caches the lobby, finds the popup's parts, hides the row template, the element tip and the panel
 * itself, and subscribes Show. While curSpells is empty, Show matches the room's battleSpellList
 * against the spell config and fills one scroll-list row per spell. It then reactivates the panel
 * and scales its root up from zero. A row's tip button opens an element tip at that button, and
 * clicking the tip's background button closes it.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;
using MainLogic;
using SpellConfig;
using System.Collections.Generic;

public class PanelSkills : MonoBehaviour {
    MLLobby m_lobby;
    Button closeBtn;
    Button closeTipBtn;
    GameObject dataListView;
    GameObject dataItem;
    List<Spell> curSpells = new List<Spell>();
    Text eleTxt;
    Transform tipTrans;
    Transform rootTrans;
    Button hideBtn;

    public void ListenEvent(string eventName, Action<object> listener) {
        MLFramework.Game.ListenEvent(eventName, listener);
    }

    public void RemoveAllEvent() {
        MLFramework.Game.RemoveAllEvent();
    }

    void Start() {
        m_lobby = MLFramework.Lobby;
        Init();
        ListenEvent();
    }

    void Update() {

    }

    void OnDestroy() {
        MLFramework.Game.RemoveEvent(EventName.SHOW_SKILLINFO, Show);
    }

    void Init() {
        hideBtn = transform.Find("hideImg").GetComponent<Button>();
        hideBtn.onClick.AddListener(() => { gameObject.SetActive(false); });
        rootTrans = transform.Find("root");
        closeBtn = rootTrans.Find("closeBtn").GetComponent<Button>();
        closeTipBtn = rootTrans.Find("tipCloseBg").GetComponent<Button>();
        closeTipBtn.gameObject.SetActive(false);
        // The tip lies inside closeTipBtn, so hiding that button hides the tip too.
        tipTrans = closeTipBtn.transform.Find("tipBg");
        eleTxt = tipTrans.Find("eleTip").GetComponent<Text>();
        closeBtn.onClick.AddListener(() => { gameObject.SetActive(false); });
        closeTipBtn.onClick.AddListener(() => { closeTipBtn.gameObject.SetActive(false); });
        dataListView = rootTrans.Find("info/ScrollView/Viewport/Content").gameObject;
        dataItem = rootTrans.Find("info/skillItem").gameObject;
        dataItem.SetActive(false);
        // Start carries on after this line, so ListenEvent still subscribes Show, and only Show
        // brings the panel back.
        gameObject.SetActive(false);
    }

    void ListenEvent() {
        ListenEvent(EventName.SHOW_SKILLINFO, Show);
    }

    void GetCurSkillList() {
        List<Spell> allSpells = SpellConfigReader.Instance.spells;
        List<int> roomSpellIds = m_lobby.RoomInfo.battleSpellList;
        // Returning before Clear leaves curSpells empty, so the next Show tries again.
        if (roomSpellIds == null || roomSpellIds.Count == 0) {
            return;
        }
        curSpells.Clear();

        // Rows follow the room's ID order, and each ID takes the first config spell with that id.
        // Unknown IDs are skipped and repeated IDs give repeated rows. Example: IDs 5, 9, 5 with 9
        // missing from the config give two rows for spell 5.
        for (int i = 0; i < roomSpellIds.Count; i++) {
            for (int j = 0; j < allSpells.Count; j++) {
                if (roomSpellIds[i] == allSpells[j].id) {
                    curSpells.Add(allSpells[j]);
                    break;
                }
            }
        }
        UpdateList();
    }

    void UpdateList() {
        for (int i = 0; i < curSpells.Count; i++) {
            GameObject obj = null;
            // Children are reused by index, and the template is copied only when the list runs
            // short. Children past curSpells.Count are left as they are.
            if (i + 1 > dataListView.transform.childCount) {
                obj = Instantiate(dataItem);
                obj.transform.SetParent(dataListView.transform, false);
            } else {
                obj = dataListView.transform.GetChild(i).gameObject;
            }
            Spell spell = curSpells[i];
            // Copies of the inactive template start inactive.
            obj.SetActive(true);
            Image icon = obj.transform.Find("skillIcon").GetComponent<Image>();
            Text name = obj.transform.Find("skillName").GetComponent<Text>();
            Text eName = obj.transform.Find("eleName").GetComponent<Text>();
            Text ability = obj.transform.Find("ability").GetComponent<Text>();
            Text info = obj.transform.Find("info").GetComponent<Text>();
            Text target = obj.transform.Find("target").GetComponent<Text>();
            Text damage = obj.transform.Find("damage").GetComponent<Text>();
            Text rounds = obj.transform.Find("rounds").GetComponent<Text>();
            Button tipBtn = obj.transform.Find("tipBtn").GetComponent<Button>();
            icon.sprite = Resources.Load<Sprite>(string.Format("pictures/SpellIcon/{0}", spell.id));
            name.text = spell.name;
            eName.text = spell.elementStr;
            print(spell.elementStr);
            // An empty type, a null power or a null duration shows as a dash.
            ability.text = spell.typeStr == string.Empty ? "-" : spell.typeStr;
            info.text = spell.introduction;
            target.text = spell.target;
            damage.text = spell.power == null ? "-" : spell.power.ToString();
            rounds.text = spell.duration == null ? "-" : spell.duration.ToString();
            // spell and tipBtn are declared inside the loop, so each listener captures its own
            // row's values.
            tipBtn.onClick.AddListener(() => { ShowTip(tipBtn.transform.position, spell.elementExtr); });
        }
    }

    void ShowTip(Vector3 pos, string skillInfo) {
        closeTipBtn.gameObject.SetActive(true);
        tipTrans.position = pos;
        eleTxt.text = skillInfo;
    }

    void ShowAnim() {
        // Resetting the scale to zero on each Show makes the 0.2-second grow play every time.
        rootTrans.localScale = Vector3.zero;
        rootTrans.DOScale(1f, 0.2f);
    }

    void Show(object obj) {
        if (curSpells.Count == 0) {
            GetCurSkillList();
        }
        gameObject.SetActive(true);
        ShowAnim();
    }
}
