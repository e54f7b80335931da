/*
 * Fills one rolling spell column with icons and starts its animation after a delay. The first call
 * detaches the column's Image child to use as the row template. Each call reuses existing rows and
 * clones more from the template as needed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RollingSpell : MonoBehaviour
{
    Transform m_content;

    Image m_imageTemplate;


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void Awake()
    {
    }

    public void DoRollSpells(List<int> spells, int spell, float delay)
    {
        m_content = transform.Find("Content");
        // The check makes sure the template is detached on the first call only; later calls clone
        // from the stored template.
        if (m_imageTemplate == null)
        {
            m_imageTemplate = m_content.Find("Image").GetComponent<Image>();
            m_imageTemplate.transform.SetParent(null, false);
        }

        StartCoroutine(RoollSpells(spells, spell, delay));
    }

    IEnumerator RoollSpells(List<int> spells, int spell, float delay)
    {
        // This changes the caller's list, putting the selected spell at row 0, ahead of the
        // candidates.
        spells.Insert(0, spell); // 在顶部放置卷动的技能
        for (int i = 0; i < spells.Count; i++)
        {
            Transform child;
            if (i < m_content.childCount)
            {
                child = m_content.GetChild(i);
            }
            else
            {
                GameObject newRow = GameObject.Instantiate(m_imageTemplate.gameObject);
                newRow.transform.SetParent(m_content, false);
                newRow.SetActive(true);

                child = newRow.transform;
            }
            Image spellImage = child.Find("Image").GetComponent<Image>();
            spellImage.sprite = Resources.Load<Sprite>(string.Format("pictures/SpellIcon/{0}", spells[i]));
        }

        Animator animator = m_content.GetComponent<Animator>();
        animator.Play("SpellWait");
        // The rows hold SpellWait until the stagger delay passes, then switch to Play.
        yield return new WaitForSeconds(delay);
        animator.Play("Play");
    }
}
