/*
 * Plain data holder for a hero's speed and strength and its Done and Died flags, where each
 * property reads and writes its own field with no checks.
 */
namespace MainLogic
{
    public class HeroAttribute
    {
        int speed;
        bool died;
        int strength;
        bool done;

        public int Speed { get { return speed; } set { speed = value; } }
        public int Strength { get { return strength; } set { strength = value; } }

        public bool Done { get { return done; } set { done = value; } }
        public bool Died { get { return died; } set { died = value; } }
    }
}
