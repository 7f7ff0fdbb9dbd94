/*
 * Draws one frame. The background goes at the origin, then each drawable in list order, so later
 * entries appear on top. A foreground overlay is drawn last, but only while one particular music
 * cue is loaded.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PlatformDataLibrary;
using IDrawable = PlatformDataLibrary.IDrawable;

namespace RangerWars
{
    class GameRenderer
    {
        internal void RenderWorld(SpriteBatch sb, GameWorld World)
        {
            sb.Draw(World.Background, new Vector2(0, 0), Color.White);
            foreach (IDrawable drawable in World.WorldDrawables)
            {
                if (drawable.Visible)
                {
                    drawable.Draw(sb);
                }
                // The linger pass runs even for drawables that are not Visible.
                if (drawable is IDrawableWithLinger)
                {
                    (drawable as IDrawableWithLinger).DrawLinger(sb);
                }
            }
            if (World.backgroundMusic != null)
            {
                // The flag is recomputed every frame from the cue's name. The foreground is then
                // drawn last, stretched over an 800 by 600 rectangle above everything else.
                if (World.backgroundMusic.Name == "Level10Music")
                {
                    World.JonsLevel = true;
                }
                else
                {
                    World.JonsLevel = false;
                }
                if (World.JonsLevel)
                {
                    sb.Draw(World.foreground, new Rectangle(0, 0, 800, 600), Color.White);
                }
            }
        }
    }
}
