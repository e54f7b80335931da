/*
 * A tips guide step that carries the text, the target the player is pointed at, a target for the
 * auto-cast spell, a Position and a direction. Unlike the base default of 2.0 it starts with no
 * duration. AreaTipsStep keeps all of this and only changes the step type to AreaTips.
 */
namespace NewBieGuide
{
    using UnityEngine;

    public class TipsStep : Step
    {
        private string tips;
        private Target m_playerTarget;
        private Target m_defaultSpellTarget;    //玩家设置自动施法技能的目标
        private Position m_position;
        private TipsDirection m_direction;
        public TipsStep()
        {
            type = StepType.Tips;
            // Duration is nullable, and null here replaces the 2.0 set by Step's field
            // initialiser.
            Duration = null;
        }
        public string Tips
        {
            get
            {
                return tips;
            }
            set
            {
                tips = value;
            }
        }
        /// <summary>
        /// The property named Target returns the player target field, which is separate from
        /// DefaultSpellTarget.
        /// </summary>
        public Target Target
        {
            get
            {
                return m_playerTarget;
            }
            set
            {
                m_playerTarget = value;
            }
        }
        public Target DefaultSpellTarget
        {
            get
            {
                return m_defaultSpellTarget;
            }
            set
            {
                m_defaultSpellTarget = value;
            }
        }
        public Position Position
        {
            get
            {
                return m_position;
            }
            set
            {
                m_position = value;
            }
        }
        public TipsDirection Direction
        {
            get
            {
                return m_direction;
            }
            set
            {
                m_direction = value;
            }
        }
    }
    public class AreaTipsStep : TipsStep
    {
        public AreaTipsStep()
        {
            type = StepType.AreaTips;
        }
    }
}
