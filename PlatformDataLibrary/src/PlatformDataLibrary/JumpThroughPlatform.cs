/*
 * A platform one unit high; the second constructor takes only onlyX.X as the width and ignores its
 * Y.
 */
using Microsoft.Xna.Framework;
using PlatformDataLibrary.Interfaces;

namespace PlatformDataLibrary
{
    public class JumpThroughPlatform : Platform
    {
        public JumpThroughPlatform() : base(){
        }

        public JumpThroughPlatform(Vector2 start, Vector2 onlyX)
            : base(start, new Vector2(onlyX.X, 1))
        { }
    }
}
