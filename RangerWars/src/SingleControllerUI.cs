/*
 * Draws one player's join slot and holds whether that pad has joined. AWasHit and BWasHit set or
 * clear SignedIn with a menu sound. Draw shows a ready label with the head sprite when the pad has
 * joined, or a join prompt when it has not, all placed from the slot's position with the fixed
 * offsets below.
 */
using Microsoft.Xna.Framework.Graphics;
using PlatformDataLibrary.Interfaces;
using Microsoft.Xna.Framework;

using Microsoft.Xna.Framework.Input;
using PlatformDataLibrary;

namespace RangerWars
{
    public class SingleControllerUI : PlatformDataLibrary.IDrawable, IWorldObject
    {
        #region Constants
        /// <summary>
        /// Offsets are from the slot's position, and Draw adds a small extra shift to each. The
        /// head lands at position + (26, 12), so the slot at (84, 449) puts it at (110, 461), 63 by
        /// 72 pixels.
        /// </summary>
        private static Vector2 HEADPOSITION = new Vector2(66,15);
        private static Vector2 HEADSIZE = new Vector2(63,72);
        private static Vector2 INACTIVETEXTPOSITION = new Vector2(66,52);
        private static Vector2 ACTIVETEXTPOSITION = new Vector2(66,91);

        #endregion

        public bool SignedIn; // to be used in the referee that is created in MenuMode
        private PlayerIndex playerIndex;
        private SpriteFont activeFont;
        private SpriteFont inactiveFont;
        private Vector2 position;
        private Texture2D head;

        public SingleControllerUI(PlayerIndex playerIndex, 
            MenuController controller, SpriteFont activeFont,
            SpriteFont inactiveFont, Vector2 position, Texture2D head)
        {
            SignedIn = false;
            this.playerIndex = playerIndex;
            this.activeFont = activeFont;
            this.inactiveFont = inactiveFont;
            this.position = position;
            this.head = head;
   
        }

        #region Controller Hit Events
        internal void AWasHit()
        {
            // The sound plays on every A, even when the pad has already joined.
            SoundManager.PlaySound("MenuChoose");
            SignedIn = true;
        }

        internal void BWasHit()
        {
            SoundManager.PlaySound("MenuBack");
            SignedIn = false;
        }
        #endregion



        #region IDrawable Members

        bool PlatformDataLibrary.IDrawable.Visible
        {
            get
            {
                return true;
            }
            set
            {
                
            }
        }

        public void Draw(SpriteBatch sb)
        {
            if (SignedIn)
            {
                Utils.DrawCenterJustifiedText(sb, activeFont, "READY",
                    position + ACTIVETEXTPOSITION+new Vector2(-8,+7), Color.Black);
                sb.Draw(head, Utils.ToRectangle(position+HEADPOSITION+new Vector2(-40, -3), HEADSIZE),
                    Color.White);
            }
            else
            {
                // A waiting slot shows only the prompt, at position + (61, 45) in the inactive
                // font, with no head sprite.
                Utils.DrawCenterJustifiedText(sb, inactiveFont, "PRESS 'A'\nTO JOIN",
                    position + INACTIVETEXTPOSITION+new Vector2(-5, -7), Color.Black);
            }
        }

        #endregion
    }
}
