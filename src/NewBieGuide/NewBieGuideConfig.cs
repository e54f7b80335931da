/*
 * Builds a fixed, scripted tutorial made of three heroes with start data, a list of map tiles
 * paired with spell IDs, and an ordered list of steps that a caller pulls one at a time. The
 * constructor fills all three lists. GetNextStep then walks the step list through a cursor that
 * starts before the first entry. Each section method appends its tip, hero-move, spell-cast and
 * scroll steps in play order, so the call order in InitStepList is the order in which the tutorial
 * runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MapItem;

namespace NewBieGuide
{
    class NewBieGuideConfig
    {
        /// <summary>
        /// A list rather than a dictionary, so entry order is kept and a tile could appear twice;
        /// MapSpellList hands out this same list object, not a copy.
        /// </summary>
        private List<KeyValuePair<Position, int>> m_mapSpellList;
        private HeroConfig[] m_heroList;
        private List<Step> m_stepList;

        /// <summary>
        /// Cursor into m_stepList. The value -1 means no step has been handed out yet, so the first
        /// GetNextStep call lands on index 0.
        /// </summary>
        private int index;

        public NewBieGuideConfig()
        {
            index = -1;
            InitHeroList();
            InitMapSpellList();
            // Steps are built last; the section methods only append through PushStep and read
            // neither of the other two lists.
            InitStepList();
        }

        public List<KeyValuePair<Position, int>> MapSpellList
        {
            get {
                return m_mapSpellList;
            }
        }

        public HeroConfig[] HeroList
        {
            get
            {
                return m_heroList;
            }
        }

        private void InitHeroList() {
            // Three heroes, each built from a number and a starting tile on row y = 0.
            m_heroList = new[] {
                new HeroConfig(1, new Position(2, 0)),
                new HeroConfig(9, new Position(6, 0)),
                new HeroConfig(10, new Position(10, 0)),
            };
        }

        private void InitMapSpellList()
        {
            // Eleven tile and spell pairs, grouped by row: one on y=2, four on y=4, two on y=5 and
            // four on y=7. The first entry, (3,2) with 10001, is the tile and spell ID that the
            // first fireball section uses.
            m_mapSpellList = new List<KeyValuePair<Position, int>>
           {
                new KeyValuePair<Position, int>(new Position(3,2), 10001),

                new KeyValuePair<Position, int>(new Position(2,4), 10001),
                new KeyValuePair<Position, int>(new Position(4,4), 10022),
                new KeyValuePair<Position, int>(new Position(7,4), 10006),
                new KeyValuePair<Position, int>(new Position(9,4), 10005),

                new KeyValuePair<Position, int>(new Position(5, 5), 10006),
                new KeyValuePair<Position, int>(new Position(8, 5), 10005),

                new KeyValuePair<Position, int>(new Position(7, 7), 10014),
                new KeyValuePair<Position, int>(new Position(5,7), 10001),
                new KeyValuePair<Position, int>(new Position(11, 7), 10005),
                new KeyValuePair<Position, int>(new Position(9, 7), 10016),
           };
        }

        private void InitStepList()
        {
            // Reset before the section calls below, which all append through PushStep; the order
            // of these calls is the order in which GetNextStep returns steps.
            m_stepList = new List<Step>();

            OnEnterGame();
            TipsFireBall();
            TipsFireBallTarget();
            TipsDefence();
            TipsFireBalls();
            TipsBlackHole();
        }

        //-------------Step Init--------------

        void OnEnterGame()
        {
            // Plain message step: no target, position or direction is set.
            TipsStep tips = new TipsStep();
            tips.Tips = "欢迎来到矩阵英雄的世界，你唯一的目的是击败其他人，生存到最后。";
            PushStep(tips);
        }

        //1.火球飞行道具引导
        void TipsFireBall()
        {
            // The tip text asks the player to tap tile (3,2). Target holds that tile, and Position
            // and Direction place the tip marker on it.
            TipsStep tips = new TipsStep();
            tips.Tips = "点击这个位置，可以跳跃过去并触发地上的技能效果。";


            int pos_x = 3;
            int pos_y = 2; 
            MapItem.Position button = new MapItem.Position (pos_x, pos_y);
            MapTarget mapTarget = new MapTarget ();
            mapTarget.DestPosition = button;
            tips.Target = mapTarget;

            // Hero 1 becomes the default spell target, and the same HeroTarget object is reused
            // below as the cast target in the SpellCastStep.
            HeroTarget enermy1 = new HeroTarget ();
            enermy1.HeroIndex = 1;
            tips.DefaultSpellTarget = enermy1;

            tips.Position = mapTarget.DestPosition;
            tips.Direction = TipsDirection.Down;

            PushStep(tips);

            // Moves all three heroes in one step: hero 0 goes to the tapped tile, and heroes 1 and
            // 2 go to (8,2) and (11,2).
            HeroMoveStep heroStep = new HeroMoveStep();
            MapTarget pos0 = new MapTarget();
            MapTarget pos1 = new MapTarget();
            MapTarget pos2 = new MapTarget();
            pos0.DestPosition = mapTarget.DestPosition;
            pos1.DestPosition = new Position(8, 2);
            pos2.DestPosition = new Position(11, 2);
            heroStep.SetHeroTarget(0, pos0);
            heroStep.SetHeroTarget(1, pos1);
            heroStep.SetHeroTarget(2, pos2);
            PushStep(heroStep);

            tips = new TipsStep();
            tips.Tips = "火球可以自动瞄准敌人，发射！";
            PushStep(tips);

            // Hero 0 casts 10001, the ID that the map spell list holds at (3,2), at hero 1.
            SpellCastStep spellCast = new SpellCastStep();
            spellCast.PushCast(0, 10001, enermy1);
            spellCast.Duration = 3f;
            PushStep(spellCast);

            // Each of the first four sections ends with a spell-scroll step; the black hole
            // section does not.
            PushSpellScroll();
        }

        //2.火球飞行道具目标引导
        void TipsFireBallTarget()
        {
            // The second round repeats the tap-and-cast pattern on tile (2,3), again with hero 1
            // as the default spell target.
            TipsStep tips = new TipsStep();
            tips.Tips = "效果不错，再使用一个火球。";

            int pos_x = 2;
            int pos_y = 3;
            MapItem.Position button = new MapItem.Position(pos_x, pos_y);
            MapTarget mapTarget = new MapTarget();
            mapTarget.DestPosition = button;
            tips.Target = mapTarget;

            HeroTarget enermy1 = new HeroTarget();
            enermy1.HeroIndex = 1;
            tips.DefaultSpellTarget = enermy1;
            tips.Position = mapTarget.DestPosition;
            tips.Direction = TipsDirection.Down;
            PushStep(tips);

            // This tip's Target is hero 2 itself rather than a tile, so the tap switches the aim
            // away from the hero 1 default set just above.
            tips = new TipsStep();
            tips.Tips = "点击另一个敌人，调整火球瞄准的目标。";
            HeroTarget enermy2 = new HeroTarget();
            enermy2.HeroIndex = 2;
            tips.Target = enermy2;
            tips.Position = new Position(8, 2);
            tips.Direction = TipsDirection.Down;
            PushStep(tips);

            // Hero 2 now moves to (11,3) instead of (11,2), while heroes 0 and 1 land on (2,3) and
            // (8,2).
            HeroMoveStep heroStep = new HeroMoveStep();
            MapTarget pos0 = new MapTarget();
            MapTarget pos1 = new MapTarget();
            MapTarget pos2 = new MapTarget();
            pos0.DestPosition = mapTarget.DestPosition;
            pos1.DestPosition = new Position(8, 2);
            pos2.DestPosition = new Position(11, 3);
            heroStep.SetHeroTarget(0, pos0);
            heroStep.SetHeroTarget(1, pos1);
            heroStep.SetHeroTarget(2, pos2);
            PushStep(heroStep);

            // The cast uses enermy2, so hero 0's spell goes to the hero the player retargeted to,
            // not to hero 1.
            SpellCastStep spellCast = new SpellCastStep();
            spellCast.PushCast(0, 10001, enermy2);
            spellCast.Duration = 3f;
            PushStep(spellCast);

            PushSpellScroll();
        }

        //3.防御引导
        void TipsDefence()
        {
            // Defence section: the player taps tile (4,2). No DefaultSpellTarget is set, because
            // hero 0's cast from there takes a null target.
            TipsStep tips = new TipsStep();
            tips.Tips = "小心敌人的反击，跳到防御盾效果上，可以减少受到的伤害。";

            int pos_x = 4;
            int pos_y = 2;
            MapItem.Position button = new MapItem.Position(pos_x, pos_y);
            MapTarget mapTarget = new MapTarget();
            mapTarget.DestPosition = button;
            tips.Target = mapTarget;
            tips.Position = mapTarget.DestPosition;
            tips.Direction = TipsDirection.Down;
            PushStep(tips);

            HeroMoveStep heroStep = new HeroMoveStep();
            MapTarget pos0 = new MapTarget();
            MapTarget pos1 = new MapTarget();
            MapTarget pos2 = new MapTarget();
            pos0.DestPosition = mapTarget.DestPosition;
            pos1.DestPosition = new Position(7, 2);
            pos2.DestPosition = new Position(9, 2);
            heroStep.SetHeroTarget(0, pos0);
            heroStep.SetHeroTarget(1, pos1);
            heroStep.SetHeroTarget(2, pos2);
            PushStep(heroStep);


            // Three casts share one step. Hero 0 casts 10022 with no target, hero 1 casts 10006 at
            // tile (4,2), where hero 0 just landed, and hero 2 casts 10005 at hero 1. The Duration
            // of 9 is three times the 3 used by the single-cast steps.
            SpellCastStep spellCast = new SpellCastStep();
            spellCast.PushCast(0, 10022, null);
            MapTarget enermy0 = new MapTarget();
            enermy0.DestPosition = new Position(4, 2);
            spellCast.PushCast(1, 10006, enermy0);
            HeroTarget enermy1 = new HeroTarget();
            enermy1.HeroIndex = 1;
            spellCast.PushCast(2, 10005, enermy1);
            spellCast.Duration = 9;
            PushStep(spellCast);

            // Two text-only tips follow the exchange, before the scroll step.
            tips = new TipsStep();
            tips.Tips = "多亏我们事先触发了火盾，减少了大量的伤害。";
            PushStep(tips);

            tips = new TipsStep();
            tips.Tips = "预先判断其他英雄的行为是取胜的关键。";
            PushStep(tips);

            PushSpellScroll();
        }

        //4.火之印记爆发引导
        void TipsFireBalls()
        {
            // An AreaTipsStep is stored in a TipsStep variable, so AreaTipsStep derives from
            // TipsStep; it carries only text here.
            TipsStep tips = new AreaTipsStep();
            tips.Tips = "每受到伤害或使用技能，就会叠加1个印记，叠满3个，下次使用技能可以附带强力的效果。";
            PushStep(tips);

            tips = new TipsStep();
            tips.Tips = "火之印记爆发能打出高额的伤害，给他们点厉害瞧瞧！";
            int pos_x = 5;
            int pos_y = 2;
            MapItem.Position button = new MapItem.Position(pos_x, pos_y);
            MapTarget mapTarget = new MapTarget();
            mapTarget.DestPosition = button;
            // Target and DefaultSpellTarget are the same MapTarget at (5,2), so the tapped tile is
            // also the default spell aim.
            tips.Target = mapTarget;
            tips.DefaultSpellTarget = mapTarget;
            tips.Direction = TipsDirection.Down;
            tips.Position = mapTarget.DestPosition;
            PushStep(tips);

            tips = new TipsStep();
            tips.Tips = "这是一个范围技能，可以选择施放的地点，需要你预判他们跳跃的位置。";
            // mapTarget1 keeps DestPosition (5,2) but adds RealPosition (9,2). The tip is drawn at
            // RealPosition, the spot the text asks the player to predict.
            MapTarget mapTarget1 = new MapTarget();
            mapTarget1.DestPosition = mapTarget.DestPosition;
            mapTarget1.RealPosition = new Position(9, 2);
            tips.Target = mapTarget1;
            tips.Direction = TipsDirection.Down;
            tips.Position = mapTarget1.RealPosition;
            PushStep(tips);

            // Hero 0 goes to (5,2), hero 1 to (10,2) and hero 2 to (8,2).
            HeroMoveStep heroStep = new HeroMoveStep();
            MapTarget pos0 = new MapTarget();
            MapTarget pos1 = new MapTarget();
            MapTarget pos2 = new MapTarget();
            pos0.DestPosition = new Position(5, 2);
            pos1.DestPosition = new Position(10, 2);
            pos2.DestPosition = new Position(8, 2);
            heroStep.SetHeroTarget(0, pos0);
            heroStep.SetHeroTarget(1, pos1);
            heroStep.SetHeroTarget(2, pos2);
            PushStep(heroStep);


            // Hero 0's cast lands on tile (9,2), mapTarget1's RealPosition, rather than on a hero.
            // Hero 2 casts 10005 at hero 0, and hero 1 casts nothing; Duration is 6.
            SpellCastStep spellCast = new SpellCastStep();
            MapTarget enermy0 = new MapTarget();
            enermy0.DestPosition = mapTarget1.RealPosition;
            spellCast.PushCast(0, 10006, enermy0);
            HeroTarget playerHero = new HeroTarget();
            playerHero.HeroIndex = 0;
            spellCast.PushCast(2, 10005, playerHero);
            spellCast.Duration = 6;
            PushStep(spellCast);
          
            PushSpellScroll();
        }

        //5.黑洞禁区引导
        void TipsBlackHole()
        {
            // A pit display step of Width 2 opens the last section, before its warning tip.
            BlackHoleApear pitDisplay = new BlackHoleApear();
            pitDisplay.Width = 2;
            PushStep(pitDisplay);
            
            TipsStep tips = new TipsStep();
            tips.Tips = "小心禁区，跳到蓝色的位置会被黑洞直接吞噬死亡！";
            PushStep(tips);

            tips = new TipsStep();
            tips.Tips = "是时候给他们最后一击了！";
            int pos_x = 7;
            int pos_y = 3;
            MapItem.Position button = new MapItem.Position(pos_x, pos_y);
            MapTarget mapTarget = new MapTarget();
            mapTarget.DestPosition = button;
            tips.Target = mapTarget;
            tips.Direction = TipsDirection.Down;
            tips.Position = mapTarget.DestPosition;
            PushStep(tips);

            // Heroes 1 and 2 share DestPosition (9,3). Hero 1 also gets a RealPosition of (10,3),
            // which differs from its DestPosition.
            HeroMoveStep heroStep = new HeroMoveStep();
            MapTarget pos0 = new MapTarget();
            MapTarget pos1 = new MapTarget();
            MapTarget pos2 = new MapTarget();
            pos0.DestPosition = new Position(7, 3);
            pos1.DestPosition = new Position(9, 3);
            pos1.RealPosition = new Position(10, 3);
            pos2.DestPosition = new Position(9, 3);
            heroStep.SetHeroTarget(0, pos0);
            heroStep.SetHeroTarget(1, pos1);
            heroStep.SetHeroTarget(2, pos2);
            PushStep(heroStep);

            // Anchored at the shared tile (9,3) with an upward marker. Its text is about heroes
            // landing on the same tile.
            tips = new TipsStep();
            tips.Tips = "跳到同一位置上，力量值高的英雄会把其他英雄撞开。";
            tips.Position = pos1.DestPosition;
            tips.Direction = TipsDirection.Up;
            PushStep(tips);

            // Hero 0 casts 10014 with a null target. The tutorial then ends on a closing tip.
            SpellCastStep spellCast = new SpellCastStep();
            spellCast.PushCast(0, 10014, null);
            spellCast.Duration = 3;
            PushStep(spellCast);

            tips = new TipsStep();
            tips.Tips = "胜利，英雄，为自己取一个响亮的称呼，来享受用策略战斗的快感吧！";
            PushStep(tips);
        }
        
        //setp辅助类
        void PushSpellScroll()
        {
            // The only place a base Step is pushed: Type SpellScroll with Duration 1f, and no tip
            // or target.
            Step step = new Step();
            step.Type = StepType.SpellScroll;
            step.Duration = 1f;
            PushStep(step);
        }
        void PushStep(Step step)
        {
            // Only appends, and the class offers no removal, so each step's index is fixed once
            // the constructor returns.
            m_stepList.Add(step);
        }
        void AddMapSpell(int x, int y, int spellID)
        {
            m_mapSpellList.Add(new KeyValuePair<Position, int>(new Position(x, y), spellID));
        }

        //获取下一步
        public Step GetNextStep()
        {
            // Pre-increments the cursor, so the first call returns step 0. With the 30 steps built
            // above, the 31st call returns null. Later calls keep advancing and also return null,
            // since nothing resets index.
            if(++index>=m_stepList.Count)
            {
                return null;
            }

            return m_stepList[index];
        }
    }
}
