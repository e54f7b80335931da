/*
 * Kinds of newbie guide step, from tips to casts, moves and scrolling.
 */
namespace NewBieGuide
{
    public enum StepType
    {
        Tips,
        AreaTips,
        SpellCast,
        HeroMove,
        SpellScroll,
        BlackHoleApear
    }
}
