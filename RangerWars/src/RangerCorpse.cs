/*
 * A still death sprite drawn where an actor died and facing the same way, shown while its public
 * TimeActive counter stays above zero.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using PlatformDataLibrary;
using PlatformDataLibrary.Interfaces;
using IDrawable = PlatformDataLibrary.IDrawable;

namespace RangerWars
{
    public class RangerCorpse : IDrawable
    {
        Texture2D texture;
        public int TimeActive = 0;
        Vector2 Position;
        bool Facing;

        public RangerCorpse(Texture2D texture)
        {
            this.texture = texture;
        }

        /// <summary>
        /// Restarts the display at Utils.CorpseTimeout; nothing in this class lowers TimeActive, so
        /// the corpse stays visible until TimeActive is set to zero or below.
        /// </summary>
        public void ActivateRangerCorpse(Vector2 position, bool Facing)
        {
            this.TimeActive = Utils.CorpseTimeout;
            this.Position = position;
            this.Facing = Facing;
        }

        #region IWorldObject Members

        public bool Visible
        {
            get
            {
                return this.TimeActive > 0;
            }
            // Visibility comes from TimeActive alone, so assigning it throws.
            set
            {
                throw new Exception("WHY ARE YOU SETTING VISIBLE. YOU PROLLY ARE REALLY DUMB.");
            }
        }

        #endregion

        #region IDrawable Members

        public void Draw(SpriteBatch sb)
        {
            if (Visible)
            {
                // Drawn at native scale with its top-left at Position, mirrored when Facing is
                // false, the same convention as PlayerActor.Draw.
                sb.Draw(texture, Position, null, Color.White, 0f, Vector2.Zero, 1f, Facing ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 0.0f);
            }
        }

        #endregion


    }
}
