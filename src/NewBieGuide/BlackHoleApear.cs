/*
 * A BlackHoleApear guide step that lasts 1.0 instead of the base 2.0 and carries an integer width.
 */
namespace NewBieGuide
{
    public class BlackHoleApear : Step
    {
        private int width;
        public BlackHoleApear()
        {
            type = StepType.BlackHoleApear;
            Duration = 1.0f;
        }
        public int Width
        {
            get
            {
                return width;
            }
            set
            {
                width = value;
            }
        }
    }
}
