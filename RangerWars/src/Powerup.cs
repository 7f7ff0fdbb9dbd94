using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using PlatformDataLibrary;
using PlatformDataLibrary.Interfaces;
using IDrawable = PlatformDataLibrary.IDrawable;

namespace RangerWars
{
    /// <summary>
    /// This is a collectible pickup. It carries behaviors to hand over to whoever collects it, and
    /// raises PowerupReceived when it is collected.
    /// </summary>
    class Powerup :IActor, ICollidable, IDrawable
    {
        public delegate void PowerupReceivedDelegate(Object sender);
        public event PowerupReceivedDelegate PowerupReceived;
        public Animation Animation;

        /// <summary>
        /// These behaviors are not run by the powerup itself. They are the payload passed on to the
        /// collector.
        /// </summary>
        public List<IBehavior> behaviorsToGive;
        private BehaviorController behaviorList;

        Vector2 position;
        Dictionary<string, bool> flags;
        Vector2 size;
        /// <summary>
        /// The sprite array must hold at least four textures. Indices 0 to 3 become animation
        /// frames with a duration of 100 each.
        /// </summary>
        public Powerup(List<IBehavior> behaviors, Texture2D[] sprite, Vector2 position)
        {
            behaviorList = new BehaviorController();
            behaviorsToGive = behaviors;
            Animation = new Animation();
            Animation.Add(new Frame(sprite[0], 100));
            Animation.Add(new Frame(sprite[1], 100));
            Animation.Add(new Frame(sprite[2], 100));
            Animation.Add(new Frame(sprite[3], 100));

            this.position = position;
            // Size and behaviors are set up before the powerup is made visible.
            InitPowerup();

            Visible = true;
        }
        private void InitPowerup()
        {
            size = new Vector2(20, 20);
            // The collision behavior comes first, so collection is checked before the animation
            // advances on each pass.
            behaviorList.Add(new Behavior.PowerupCollisionBehavior());
            behaviorList.Add(new AnimationBehavior());
            Active = true;
        }

        #region Implementation of IActor

        /// <summary>
        /// List of Behaviors to be implemented each pass through.
        /// </summary>
        public BehaviorController BehaviorController
        {
            get { return behaviorList; }
        }

        /// <summary>
        /// Adjective's that declare the current Player state.
        /// </summary>
        public Dictionary<string, bool> Flags
        {
            get { return flags; }
        }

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
        {
        }

        #endregion

        #region Implementation of IDrawable

        /// <summary>
        /// Whether or not to draw the thing.
        /// </summary>
        public bool Visible { get; set; }

        Rectangle DrawRectangle
        {
            get
            {
                // The drawn area and the collision area come from the same position and size,
                // which is 20x20.
                return Utils.ToRectangle(position, size);
            }
        }

        /// <summary>
        /// Drawing function for the actor.
        /// </summary>
        /// <param name="sb">SpriteBatch in which to draw.</param>
        public void Draw(SpriteBatch sb)
        {
            sb.Draw(Animation.CurrentFrame.Texture, DrawRectangle, Color.White);
        }
        #endregion

        #region Implementation of IWorldObject

        /// <summary>
        /// Toggles during the handling phase.
        /// Set to true to be active
        /// </summary>
        public bool Active { get; set; }
        #endregion



        public PlatformDataLibrary.CollisionRectangle CollisionRectangle
        {
            get { return new CollisionRectangle(position, size); }
        }


        public bool ShouldBeRemoved { get; set; }


        /// <summary>
        /// The method does nothing when no handler is subscribed.
        /// </summary>
        internal void FirePowerupReceived()
        {
            if (PowerupReceived != null)
                PowerupReceived(this);
        }
    }
}
