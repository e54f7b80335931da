/*
 * Side a guide tip points toward, with None for no direction.
 */
namespace NewBieGuide
{
    public enum TipsDirection
    {
        None,
        Left,
        Right,
        Up,
        Down
    }
}
