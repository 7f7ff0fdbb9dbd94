/*
 * A JumpThroughPlatform that adds nothing; only its type sets it apart.
 */
using Microsoft.Xna.Framework;
using PlatformDataLibrary.Interfaces;

namespace PlatformDataLibrary
{
    public class RoofZonePlatform : JumpThroughPlatform
    {
        public RoofZonePlatform() : base()
        {
        }
    }
}
