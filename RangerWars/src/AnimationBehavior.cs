/*
 * Advances a Powerup's frame animation by each update's elapsed game time; it always reports
 * itself active and ignores attempts to change that.
 */
using PlatformDataLibrary;
using PlatformDataLibrary.Interfaces;
using Microsoft.Xna.Framework;

namespace RangerWars
{
    public class AnimationBehavior : IBehavior
    {
        public bool Active
        {
            get { return true; }
            set { }
        }

        public void Act(IActor actor, GameTime gt)
        {
            Powerup sp = actor as Powerup;
            sp.Animation.Advance(gt);
        }
    }
}
