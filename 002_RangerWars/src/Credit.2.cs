using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using PlatformDataLibrary.Interfaces;

namespace RangerWars
{
    public class Credit : PlatformDataLibrary.IDrawable, IWorldObject
    {
        #region Data
        private string Text;
        private SpriteFont Font;
        private Color Color;
        private Vector2 Position;
        #endregion

        #region Constructors
        public Credit(String text, SpriteFont font, Color color, Vector2 position)
        {
            Text = text;
            Font = font;
            Color = color;
            Position = position;
        }
        #endregion
        #region Interface Implementations
        bool PlatformDataLibrary.IDrawable.Visible
        {
          get
          {
            return true;
          }
          set
          {
            // assuming that there's no condition under which these credits will not be drawn
          }
        }
        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.DrawString(Font, Text, Position, Color);
        }
        #endregion
        
    }
}
