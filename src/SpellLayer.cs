/*
 * A spell browser, with a list of spell icons on one side and the chosen spell's icon, name,
 * description and detail rows on the other. Awake detaches the two row templates and caches the
 * detail widgets. It then listens for the panel-open event and for SPELL_SELECTED, which
 * SpellListItem sends with itself on click. Opening the panel fills the list from the spell
 * config, selects the first entry and plays a slide-in. Selecting a row re-enables the previous
 * row's button, disables the chosen one and redraws the detail side.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SpellLayer : LobbyEventUI
{
    private Transform m_spellList;
    private Transform m_spellItem;

    private Text m_spellName;
    private Image m_spellIcon;
    private Text m_spellDesc;
    private Transform m_detailList;
    private Transform m_detailItem;

    private SpellListItem m_seleceldItem;

    void Start()
    {

    }

    void Update()
    {

    }

    private void Awake()
    {
        Init();

        ListenEvent();
    }

    private void Init()
    {
        m_spellList = transform.Find("Panel_list/SpellList/Viewport/Content");
        m_spellItem = m_spellList.Find("Spell");
        // Detaching the templates leaves only generated rows in each container, so the childCount
        // checks in GetSpellListItem and GetSpellDetailItem count real rows.
        m_spellItem.SetParent(null);

        m_detailList = transform.Find("Panel_detail/Panel_detail");
        m_detailItem = m_detailList.Find("Detail");
        m_detailItem.SetParent(null);

        m_spellIcon = transform.Find("Panel_detail/SpellIcon").GetComponent<Image>();
        m_spellName = transform.Find("Panel_detail/SpellName").GetComponent<Text>();
        m_spellDesc = transform.Find("Panel_detail/SpellDesc").GetComponent<Text>();
    }

    private void ListenEvent()
    {
        ListenEvent(EventName.SPELL_SELECTED, OnSpellSelected);
        ListenEvent(EventName.SHOW_SPELLS_PANEL, data => Show());
    }

    private void OnSpellSelected(object obj)
    {
        var item = (SpellListItem)obj;
        SetSpellItemSelected(item);
        ShowSpellInfo(item.spell);
    }

    private void SetSpellItemSelected(SpellListItem item)
    {
        if (m_seleceldItem != null)
        {
            m_seleceldItem.SetSelected(false);
        }

        item.SetSelected(true);
        m_seleceldItem = item;

        ShowSpellInfo(item.spell);
    }

    private void ShowSpellInfo(SpellConfig.Spell spell)
    {
        m_spellIcon.sprite = Resources.Load<Sprite>(string.Format("pictures/SpellIcon/{0}", spell.id));
        m_spellDesc.resizeTextForBestFit = AppConfig.language == AppConfig.Language.English;
        m_spellDesc.text = spell.desc;
        m_spellName.text = spell.name;

        LoadSpellDetail(spell.detail);
    }

    /// <summary>
    /// Reuses the row at this index when one exists, and otherwise clones the template into the
    /// container. Because callers walk indices upward from zero, a clone is only needed when the
    /// index equals childCount.
    /// </summary>
    private SpellDetailItem GetSpellDetailItem(int index)
    {
        if (index < m_detailList.childCount)
        {
            return m_detailList.GetChild(index).GetComponent<SpellDetailItem>();
        }

        var obj = GameObject.Instantiate(m_detailItem.gameObject);
        obj.transform.SetParent(m_detailList);
        return obj.GetComponent<SpellDetailItem>();

    }

    private void LoadSpellDetail(List<SpellConfig.SpellDetail> details)
    {
        for (int i = 0; i < details.Count; i++)
        {
            var detailItem = GetSpellDetailItem(i);
            detailItem.gameObject.SetActive(true);
            detailItem.LoadDetail(details[i]);
        }

        // Rows past the new count are kept for later reuse but hidden. For example, with five
        // existing rows and three details, rows 0 to 2 are loaded and rows 3 and 4 are hidden.
        for (int i = m_detailList.childCount - 1; i >= details.Count; i--)
        {
            m_detailList.GetChild(i).gameObject.SetActive(false);
        }
    }

    private void Show()
    {
        gameObject.SetActive(true);
        LoadSpells(new List<int>());
        PlayEntryAnimation();
    }

    private SpellListItem GetSpellListItem(int index)
    {
        if (index < m_spellList.childCount)
        {
            return m_spellList.GetChild(index).GetComponent<SpellListItem>();
        }

        var obj = GameObject.Instantiate(m_spellItem.gameObject);
        obj.transform.SetParent(m_spellList);
        return obj.GetComponent<SpellListItem>();
        
    }

    private void LoadSpells(List<int> unlockedSpells)
    {
        var spells = SpellConfig.SpellConfigReader.Instance.spells;
        for (int i = 0; i < spells.Count; i++)
        {
            var item = GetSpellListItem(i);
            item.gameObject.SetActive(true);
            item.LoadSpell(spells[i]);

            // Selects the first spell each time the list loads, so the detail side shows it as
            // soon as the panel opens.
            if (i == 0)
            {
                SetSpellItemSelected(item);
            }
        }

        for (int i = m_spellList.childCount - 1; i >= spells.Count; i--)
        {
            m_spellList.GetChild(i).gameObject.SetActive(false);
        }
    }

    private void PlayEntryAnimation()
    {
        var listBg = transform.Find("Panel_list").GetComponent<Image>();
        var detailPanel = transform.Find("Panel_detail").GetComponent<CanvasGroup>();
        detailPanel.alpha = 0;
        var homeCanvasGroup = transform.Find("HomeReturn").GetComponent<CanvasGroup>();
        homeCanvasGroup.alpha = 0;

        // The list panel starts one panel width left of its laid-out x, waits 0.2 seconds and
        // slides back over 0.3 seconds. Then the detail panel and the return button fade from
        // transparent to opaque over 0.2 seconds.
        var targetPos = listBg.rectTransform.anchoredPosition;
        listBg.rectTransform.anchoredPosition = new Vector2(-listBg.rectTransform.rect.width, targetPos.y);
        var moveListTween = listBg.rectTransform.DOAnchorPosX(targetPos.x, 0.3f);

        var sequence = DOTween.Sequence();
        sequence.AppendInterval(0.2f);
        sequence.Append(moveListTween);
        sequence.AppendCallback(() => {
            detailPanel.DOFade(1, 0.2f);
            homeCanvasGroup.DOFade(1, 0.2f);
        });
    }
}
