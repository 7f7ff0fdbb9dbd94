/*
 * Declares the Load, Update and Draw steps that each screen mode must provide. It also holds a
 * background color that defaults to CornflowerBlue, plus NewMode and NoLoad fields left to
 * subclasses and callers.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using PlatformDataLibrary.Interfaces;
using Microsoft.Xna.Framework.Media;

namespace PlatformDataLibrary
{
    public abstract class Mode
    {
        public Color BackgroundColor = Color.CornflowerBlue;
        public Mode NewMode;
        public bool NoLoad;
        public abstract void Load(ContentManager content);
        public abstract void Update(GameTime gameTime);
        public abstract void Draw(SpriteBatch spriteBatch);
    }
}
