/*
 * Runs movement behaviors by letting each one adjust a moving actor, then moves the actor and
 * applies its bump at the end of that actor's tick. End runs after every behavior has been
 * handled, so all of a tick's adjustments are in place before the single Move.
 */
using Microsoft.Xna.Framework;
using PlatformDataLibrary;
using PlatformDataLibrary.Interfaces;

namespace RangerWars
{
    public class MovementHandler : IHandler
    {

        #region IHandler Members

        public bool CanHandle(IBehavior behavior)
        {
            return behavior is IMovementBehavior;
        }

        public void Handle(IBehavior behavior, IActor actor, GameTime gameTime)
        {
            var movementBehavior = behavior as IMovementBehavior;
            movementBehavior.Adjust(actor as IMovingActor,gameTime);
        }

        public void End(IActor actor, GameTime gameTime)
        {
            var movingActor = actor as IMovingActor;
            if (movingActor != null){
                // Move comes before Bump, so the bump works on the position reached this tick.
                movingActor.Move(gameTime);
                movingActor.Bump(gameTime);
            }
        }

        public void Update(IWorld world)
        {
        }

        #region IHandler Members

        public void Finish()
        {
            
        }

        #endregion

        #endregion
    }
}
