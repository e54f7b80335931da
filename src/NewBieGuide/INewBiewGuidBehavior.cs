/*
 * Operations a newbie guide calls to stage the scene with spells and heroes, highlight a spell,
 * hero or map area, and play jumps, casts, scrolling and the black hole. The Select methods return
 * the Rect to highlight and take an Action to run once the choice is made.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NewBieGuide
{
    public interface INewBiewGuidBehavior
    {
        void PrepareScene(List<KeyValuePair<Position, int>> spellList, HeroConfig[] heroList);
        Rect SelectSpell(Position position, Action onSelected, int? defaultTargetHero = null);
        Rect SelectHeroTarget(int hero, Action onSelected);
        Rect SelectAreaTarget(Position dest, Action onSelected);
        void HeroesJump(MapTarget[] targetList);
        void CastSpell(int hero, int spellID, Target target = null);
        void BlackHoleApear(int width);
        void ScrollSpell();
        Vector2 GetRectOfPosition(Position position);
        Rect GetBuffBorderRect();
    }
}
