/*
 * Mirrored swaps Left and Right and keeps Center. Any value outside these three also gives Center.
 */
namespace Zalvevex
{
    public static class TrickSideUtil
    {
        public static TrickSide Mirrored(this TrickSide trickSide)
        {
            switch (trickSide)
            {
                case TrickSide.Center:
                    return TrickSide.Center;
                case TrickSide.Left:
                    return TrickSide.Right;
                case TrickSide.Right:
                    return TrickSide.Left;
            }

            return TrickSide.Center;
        }
        
        
    }
}
