/*
 * Advances the world by one frame. Every actor's behavior runs first. Actors flagged for removal
 * are then taken out of the world's lists, and finally the referee updates against the result.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using PlatformDataLibrary;
using PlatformDataLibrary.Interfaces;
using IDrawable = PlatformDataLibrary.IDrawable;

namespace RangerWars
{
    class GameController
    {
        internal void UpdateWorld(GameTime gameTime, GameWorld World)
        {
            Behave(gameTime, World);
            // Cleanup comes after behaviors, so actors removed this frame have already acted, and
            // the referee sees only the actors that remain.
            CleanUp(World);

            World.Referee.Update(gameTime, World);
        }

        private void CleanUp(GameWorld World)
        {
            // Removals are collected here first because World.Actors must not change while the
            // foreach below is enumerating it.
            List<IActor> cleanupList = new List<IActor>();

            foreach (IActor currentActor in World.Actors)
            {
                // The removal flag is read only after CleanUp has run on that actor.
                currentActor.CleanUp();
                if (currentActor.ShouldBeRemoved)
                {
                    cleanupList.Add(currentActor);
                }
            }
            RemoveObjects(World, cleanupList);
        }

        private static void RemoveObjects(GameWorld World, List<IActor> thingsToBeRemoved)
        {
            foreach (IActor currentActor in thingsToBeRemoved)
            {
                World.Actors.Remove(currentActor);
                // An actor may implement both interfaces, so each secondary list is checked on its
                // own. Remove leaves a list unchanged if the actor is not in it.
                if (currentActor is IDrawable)
                {
                    World.WorldDrawables.Remove(currentActor as IDrawable);
                }
                if (currentActor is ICollidable)
                {
                    World.WorldCollidables.Remove(currentActor as ICollidable);
                }
            }
        }

        private static void Behave(GameTime gameTime, GameWorld World)
        {
            // These two static calls bracket the loop, so every actor's Behave runs between
            // UpdateHandlers and FinishHandlers.
            BehaviorController.UpdateHandlers(World);
            foreach (IActor currentActor in World.Actors)
            {
                currentActor.BehaviorController.Behave(currentActor, gameTime);
            }
            BehaviorController.FinishHandlers();
        }
    }
}
