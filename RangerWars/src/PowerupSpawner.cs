using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using PlatformDataLibrary;
using PlatformDataLibrary.Interfaces;

namespace RangerWars
{
    /// <summary>
    /// This is an invisible actor whose only job is to run SpawnBehavior on each behavior pass.
    /// </summary>
    public class PowerupSpawner:IActor
    {
        // behaviours
        private BehaviorController behaviorController;
        /// <summary>
        /// Flags is never assigned here, so it stays null.
        /// </summary>
        private Dictionary<string, bool> flags;


        public PowerupSpawner()
        {
            behaviorController = new BehaviorController();
            // The property is used instead of the field. It returns the controller that was
            // created on the line above.
            BehaviorController.Add(new Behavior.SpawnBehavior());
        }


        #region Implementation of IActor

        /// <summary>
        ///  Clean up the actor as it's about to be removed
        /// </summary>
        public void CleanUp()
        {
        }

        /// <summary>
        /// Clear actor restrictions in preparation to being declared again
        /// </summary>
        /// <param name="gameTime"></param>
        public void ResetRestrictions(GameTime gameTime)
        {}

        /// <summary>
        /// List of Behaviors to be implemented each pass through.
        /// </summary>
        public BehaviorController BehaviorController
        {
            get { return behaviorController; }
        }

        /// <summary>
        /// Adjective's that declare the current Player state.
        /// </summary>
        public Dictionary<string, bool> Flags
        {
            get { return flags; }
        }
        #endregion

        #region Implementation of IWorldObject

        /// <summary>
        /// Removes world object
        /// </summary>
        public bool ShouldBeRemoved { get; set; }

        #endregion
    }
}
