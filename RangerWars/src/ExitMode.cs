/*
 * An empty mode that acts as a signal. Game1 compares the current mode's type against it and calls
 * Exit, so Load, Update and Draw need do nothing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using PlatformDataLibrary;

namespace RangerWars
{
    class ExitMode:Mode
    {
        #region Overrides of Mode

        public override void Load(ContentManager content)
        {
        }

        public override void Update(GameTime gameTime)
        {
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
        }

        #endregion
    }
}
