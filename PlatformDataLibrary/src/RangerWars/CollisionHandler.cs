/*
 * Runs collision behaviors for one actor against every collidable in the world. Update caches the
 * world's collidable list. Handle then initializes the behavior, passes each overlapping pair to
 * Interact, and calls Act once after all pairs are checked.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using PlatformDataLibrary;
using PlatformDataLibrary.Interfaces;

namespace RangerWars
{
	public class CollisionHandler : IHandler
	{
		private List<ICollidable> collidables;

		#region IHandler Members

		public bool CanHandle(IBehavior behavior)
		{
			return behavior is ICollisionBehavior;
		}

		public void Handle(IBehavior behavior, IActor actor, GameTime gameTime)
		{
			ICollisionBehavior cb = behavior as ICollisionBehavior;
			ICollidable c = actor as ICollidable;

			cb.Initalize(actor);

			// Update must run before Handle, because collidables is assigned only there.
			foreach (ICollidable collidable in collidables)
			{
				Collision col = new Collision(c, collidable);

				if (col.IsCollided())
					cb.Interact(col, gameTime);
			}
            
			cb.Act(actor, gameTime);
		}

		public void Finish()
		{
		}

        public void End(IActor actor, GameTime gt)
        {
            actor.ResetRestrictions(gt);
        }

        public void Update(IWorld world)
        {
            collidables = world.WorldCollidables;
        }

		#endregion


        
	}
}
