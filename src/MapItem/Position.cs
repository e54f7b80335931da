namespace MapItem
{
    /// <summary>
    /// A map cell as the guide config names it; it is the guide's own Position.
    /// </summary>
    public class Position : NewBieGuide.Position
    {
        public Position(int x, int y) : base(x, y)
        {
        }
    }
}
