/*
 * Targets that a guide step can point at. The base class exposes a read-only TargetType that each
 * subclass fixes in its constructor; HeroTarget adds a hero index, and MapTarget adds a
 * destination Position and a real Position.
 */
namespace NewBieGuide
{
    //选中对象包括 英雄， 地图， 技能区域， 技能消息区域等
    public class Target
    {
        /// <summary>
        /// A plain Target keeps the default TargetType value, since nothing here assigns it.
        /// </summary>
        protected TargetType type;
        public Target()
        {
        }
        public TargetType Type
        {
            get
            {
                return type;
            }
        }
    }
    //英雄
    public class HeroTarget : Target
    {
        private int heroIndex;
        public HeroTarget()
        {
            type = TargetType.Hero;
        }
        public int HeroIndex
        {
            get
            {
                return heroIndex;
            }
            set
            {
                heroIndex = value;
            }
        }
    }
    //地图
    public class MapTarget : Target
    {
        /// <summary>
        /// Both positions are references and stay null until they are set.
        /// </summary>
        private Position destPosition;
        private Position realPosition;
        public MapTarget()
        {
            type = TargetType.Map;
        }
        public Position DestPosition
        {
            get
            {
                return destPosition;
            }
            set
            {
                destPosition = value;
            }
        }
        public Position RealPosition
        {
            get
            {
                return realPosition;
            }
            set
            {
                realPosition = value;
            }
        }
    }
}
