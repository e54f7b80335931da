/*
 * Implements the newbie-guide behaviour interface with responses that only show toasts or message
 * boxes and return fixed screen rectangles, then attaches itself to the NewBieGuideController on
 * the same object at Start. The Select methods invoke their callback only from the message box's
 * first button; the second button has a null handler, so cancelling calls nothing back.
 */
using DG.Tweening;
using NewBieGuide;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class GuideTest : MonoBehaviour, INewBiewGuidBehavior
{

    public void BlackHoleApear(int width)
    {
        PublicUI.Toast("黑洞产生");
    }

    public void CastSpell(int hero, int spellID, Target target = null)
    {
        PublicUI.Toast("技能释放");
    }

    public void HeroesJump(MapTarget[] targetList)
    {
        PublicUI.Toast("英雄跳跃");
    }

    public void PrepareScene(List<KeyValuePair<Position, int>> spellList, HeroConfig[] heroList)
    {
        PublicUI.Toast("场景准备中");
    }

    public void ScrollSpell()
    {
        PublicUI.Toast("技能滚动");
    }

    /// <summary>
    /// The returned rect's corner sits at the screen centre, found by integer division, and it is
    /// 400 by 60, so it is not centred on that point.
    /// </summary>
    public Rect SelectAreaTarget(Position dest, Action onSelected)
    {
        PublicUI.MsgBox("选择范围",
            delegate
            {
                onSelected();
            },
            null,
            "Sure", "Cancel"
            );

        return new Rect(new Vector2(Screen.width / 2, Screen.height / 2), new Vector2(400, 60));
    }

    public Rect SelectHeroTarget(int hero, Action onSelected)
    {
        PublicUI.MsgBox("选择英雄",
            delegate
            {
                onSelected();
            },
            null,
            "Sure", "Cancel"
            );

        return new Rect(new Vector2(100, 100), new Vector2(400, 300));
    }

    public Rect SelectSpell(Position position, Action onSelected, int? defaultTargetHero = default(int?))
    {
        PublicUI.MsgBox("选择技能",
            delegate
            {
                onSelected();
            },
            null,
            "Sure", "Cancel"
            );

        return new Rect(new Vector2(100, 100), new Vector2(300, 300));
    }

    /// <summary>
    /// Splits the screen into a 13 by 7 grid using integer division; on a 1300 by 700 screen each
    /// cell is 100 by 100, so position (3,2) maps to (300,200).
    /// </summary>
    public Vector2 GetRectOfPosition(Position position)
    {
        Vector2 offset = new Vector2(Screen.width / 13, Screen.height / 7);
        return new Vector2(offset.x * position.x, offset.y * position.y);
    }

    public Rect GetBuffBorderRect()
    {
        return new Rect(new Vector2(100, 100), new Vector2(300, 300));
    }

    // Use this for initialization
    void Start()
    {
        // GetComponent finds the controller only on this same GameObject; if it is missing, guide
        // is null and Attach throws.
        var guide = GetComponent<NewBieGuideController>();
        guide.Attach(this);
        guide.enabled = true;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
