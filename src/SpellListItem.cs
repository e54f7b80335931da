/*
 * One icon row in the spell list. LoadSpell stores the spell and loads its icon from the same path
 * SpellLayer uses, a click sends SPELL_SELECTED with this row, and SetSelected disables the chosen
 * row's button.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpellListItem : LobbyEventUI
{
    private SpellConfig.Spell m_spell;

    public SpellConfig.Spell spell
    {
        get
        {
            return m_spell;
        }
    }

    void Start()
    {

    }

    void Update()
    {

    }

    private void Awake()
    {
        var button = GetComponent<Button>();
        button.onClick.AddListener(() =>
        {
            DispatchEvent(EventName.SPELL_SELECTED, this);
        });
    }

    public void SetSelected(bool bSelected)
    {
        GetComponent<Button>().interactable = !bSelected;
    }

    public void LoadSpell(SpellConfig.Spell spell)
    {
        m_spell = spell;
        var image = transform.Find("Icon").GetComponent<Image>();
        image.sprite = Resources.Load<Sprite>(string.Format("pictures/SpellIcon/{0}", spell.id));
    }
}
