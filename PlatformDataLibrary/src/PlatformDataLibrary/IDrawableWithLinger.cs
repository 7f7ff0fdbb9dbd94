/*
 * Extends IDrawable with a second, separate draw call taking a SpriteBatch.
 */
using PlatformDataLibrary.Interfaces;

namespace PlatformDataLibrary
{
    public interface IDrawableWithLinger : IDrawable
    {
        void DrawLinger(Microsoft.Xna.Framework.Graphics.SpriteBatch sb);
    }
}
