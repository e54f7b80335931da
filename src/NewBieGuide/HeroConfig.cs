/*
 * Pairs a hero id with a Position; because Position is a class, copies of this struct share the
 * same Position object.
 */
namespace NewBieGuide
{
    public struct HeroConfig
    {
        public int heroID;
        public Position position;
        public HeroConfig(int heroID, Position position)
        {
            this.heroID = heroID;
            this.position = position;
        }
    }
}
