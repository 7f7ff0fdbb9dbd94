/*
 * A default handler that runs any behavior other than a collision behavior by calling its Act; its
 * end-of-tick, update and finish hooks do nothing.
 */
using Microsoft.Xna.Framework;
using PlatformDataLibrary;
using PlatformDataLibrary.Interfaces;

namespace RangerWars
{
    public class BasicHandler : IHandler
    {
        #region IHandler Members

        public bool CanHandle(IBehavior behavior)
        {
            // Accepts anything that is not an ICollisionBehavior, so a behavior that
            // MovementHandler also accepts is processed by both.
            return !(behavior is ICollisionBehavior);
        }

        public void Handle(IBehavior behavior, IActor actor, GameTime gameTime)
        {
            behavior.Act(actor, gameTime);
        }

        public void End(IActor actor, GameTime gameTime)
        {

        }

        public void Update(IWorld world)
        {
            
        }

        public void Finish()
        {
            
        }
        #endregion
    }
}
