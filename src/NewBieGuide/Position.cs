/*
 * A mutable grid coordinate; as a class, it is shared by reference wherever it is assigned.
 */
namespace NewBieGuide 
{
    public class Position
    {
        public int x;
        public int y;
        public Position(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
    }
}
