/*
 * Contract for world objects that can be shown or hidden and that render themselves through a
 * SpriteBatch during drawing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using PlatformDataLibrary.Interfaces;

namespace PlatformDataLibrary
{
	public interface IDrawable : IWorldObject
	{
		bool Visible { get; set; }

		void Draw(SpriteBatch sb);
	}
}
