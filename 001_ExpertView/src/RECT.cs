/*
 * Holds a rectangle as four integer edge coordinates: left, top, right, bottom.
 */
namespace ExpertView
{
    internal struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }
}
