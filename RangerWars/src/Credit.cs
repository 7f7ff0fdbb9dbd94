/*
 * A single line of text positioned by its center, used for scrolling credits and pause-screen
 * messages. The text's half-size is measured once at construction and used as the draw origin, so
 * position names the text's midpoint. Visibility is worked out from position alone.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using PlatformDataLibrary;
using PlatformDataLibrary.Interfaces;
using IDrawable = PlatformDataLibrary.IDrawable;
namespace RangerWars
{
    public class Credit : IDrawable, IWorldObject
    {
        string creditContent;
        SpriteFont creditFont;
        Color creditColor;
        public Vector2 position;
        Vector2 fontOrigin;
        public Credit(string content, SpriteFont font, Color color, Vector2 position)
        {
            creditContent = content;
            creditFont = font;
            creditColor = color;
            // Half of the measured size, passed as the DrawString origin, centers the string on
            // position.
            fontOrigin = font.MeasureString(content) / 2;
            this.position = position;
        }

        #region Implementation of IDrawable

        public bool Visible 
        {
            get
            {
                // Text counts as gone once its center is more than 100 pixels above the top edge;
                // the setter ignores assigned values.
                if (position.Y < -100)
                    return false;
                else return true;
            }
            set 
            {
            }
        }

        public void Move(float positionX, float positionY)
        {
            position = new Vector2(positionX, positionY);
        }
        public void Draw(SpriteBatch sb)
        {
            // Rotation 0, scale 1 and layer depth 1, with the stored centering origin.
            sb.DrawString(creditFont, creditContent, position, creditColor, 0, fontOrigin, 1, SpriteEffects.None, 1);
        }

        #endregion
    }
}
