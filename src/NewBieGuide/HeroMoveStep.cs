/*
 * A HeroMove guide step lasting 2.0, with one map target slot for each hero.
 */
namespace NewBieGuide
{
    public class HeroMoveStep : Step 
    {
        private MapTarget[] m_targetList;
        public HeroMoveStep()
        {
            type = StepType.HeroMove;
            m_targetList = new MapTarget[3];
            Duration = 2.0f;
        }
        public MapTarget[] TargetList
        {
            get
            {
                return m_targetList;
            }
        }
        /// <summary>
        /// hero indexes the array directly, so only 0 to 2 are valid, and slots that are never set
        /// stay null.
        /// </summary>
        public void SetHeroTarget(int hero, MapTarget target)
        {
            m_targetList[hero] = target;
        }
    }
}
