/*
 * Adds objects produced by spawning behaviors to the world in one batch. Update stores the world
 * and starts an empty buffer, Handle lets behaviors fill that buffer, and Finish sorts each
 * buffered object into the matching world lists.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using PlatformDataLibrary;
using PlatformDataLibrary.Interfaces;
using IDrawable = PlatformDataLibrary.IDrawable;

namespace RangerWars
{
	public class SpawnHandler : IHandler
	{
		#region IHandler Members



		private IWorld world;
        private List<IWorldObject> spawn;

        public bool CanHandle(IBehavior behavior)
        {
            return behavior is ISpawningBehavior;
        }

        public void Handle(IBehavior behavior, IActor actor, GameTime gameTime)
        {
            ISpawningBehavior sb = behavior as ISpawningBehavior;

            // New objects go into the buffer rather than the world lists, so they join the world
            // only in Finish.
            sb.Spawn(actor, gameTime, spawn, world.WorldCollidables);
        }

        public void Finish()
        {
            foreach (IWorldObject obj in spawn)
            {
                IDrawable drawable = obj as IDrawable;
                IActor actor = obj as IActor;
                ICollidable collidable = obj as ICollidable;

                // An object that matches several interfaces is added to each matching list.
                if (drawable != null)
                    world.WorldDrawables.Add(drawable);
                if (actor != null)
                    world.Actors.Add(actor);
                if (collidable != null)
                    world.WorldCollidables.Add(collidable);
            }
        }

        public void Update(IWorld world)
        {
            this.world = world;
            // A new buffer on each Update keeps Finish from adding earlier spawns again.
            spawn = new List<IWorldObject>();
        }

        public void End(IActor actor, GameTime gameTime)
        {
        }

        #endregion



    }
}
