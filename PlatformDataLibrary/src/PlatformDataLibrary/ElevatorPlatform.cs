/*
 * Splits an elevator into a texture-free data form, ElevatorPlatformData, and a runtime
 * ElevatorPlatform built from that data plus a loaded texture. The runtime form is a moving,
 * drawable platform. Move advances Position by CurrentVelocity scaled to the tick, and that
 * velocity starts out as the data's Speed. Its behavior controller starts empty, and its CleanUp,
 * ResetRestrictions and Bump do nothing.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PlatformDataLibrary.Interfaces;

namespace PlatformDataLibrary
{
    /// <summary>
    /// Stage.upgradeDataObjects replaces each instance of exactly this type in a stage with an
    /// ElevatorPlatform.
    /// </summary>
    public class ElevatorPlatformData : Platform
    {
        public ElevatorPlatformData() : base() {
        }
        public Vector2 Speed { get; set; }
        public Vector2 MaximumPosition { get; set; }
        public Vector2 MinimumPosition { get; set; }
        public string PathToTexture { get; set; }
    }

    public class ElevatorPlatform : Platform, IMovingActor, IDrawable
    {
        
        public Vector2 MaximumPosition { get; set; }

        public Vector2 MinimumPostition { get; set; }

        public Vector2 Speed { get; set; }

        public string PathToTexture { get; set; }

        public Texture2D Texture { get; set; }
        public ElevatorPlatform(ElevatorPlatformData correspondingPlatform, Texture2D texture):base(){
            Position = correspondingPlatform.Position;
            Size = correspondingPlatform.Size;
            MaximumPosition = correspondingPlatform.MaximumPosition;
            MinimumPostition = correspondingPlatform.MinimumPosition;
            Speed = correspondingPlatform.Speed;
            // CurrentVelocity starts equal to Speed, and Move reads only CurrentVelocity, so a
            // later change to Speed alone does not change the motion.
            CurrentVelocity = Speed;
            PathToTexture = correspondingPlatform.PathToTexture;
            Texture = texture;
            Visible = true;
            Active = true;
            BehaviorController = new BehaviorController();
        }
        #region IActor Members

        public BehaviorController BehaviorController { get; set; }

        public Dictionary<string, bool> Flags { get; set; }

        public void CleanUp()
        {
            
        }

        public void ResetRestrictions(GameTime gameTime)
        {
            
        }
        
        
        public bool ShouldBeRemoved { get; set; }
        #endregion

        #region IDrawable Members

        public bool Visible { get; set; }

        public void Draw(SpriteBatch sb)
        {
            // Drawn at Position with no tint and at the texture's own size; Size does not scale
            // it.
            sb.Draw( Texture, Position, Color.White);
        }

        #endregion

        #region IMovingactor Members

        public void Bump(GameTime gameTime)
        {
            
        }

        /// <summary>
        /// Hides Platform's Position field behind a property over that same field, so reads and
        /// writes through either name share one value.
        /// </summary>
        public new Vector2 Position
        {
            get { return base.Position; }
            set { base.Position = value; }
        }

        public Vector2 CurrentVelocity
        {
            get;
            set;
        }

        public Vector2 PreviousVelocity
        {
            get;
            set;
        }

        public Vector2 BumpVector
        {
            get;
            set;
        }
        public void Move(GameTime gameTime)
        {
            // ToTickVelocity turns per-second velocity into this tick's step; for example, (0, 60)
            // over a 16 ms tick moves 0.96 pixels down.
            Position += (Utils.ToTickVelocity(CurrentVelocity, gameTime));
        }

        #endregion
    }
}
