using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace PlatformDataLibrary.Interfaces
{
	/// <summary>
	/// Represents a behavior that can spawn new objects.
	/// </summary>
	public interface ISpawningBehavior : IBehavior
	{
		/// <summary>
		/// Method to spawn new objects.
		/// </summary>
		/// <param name="actor">The actor that spawns.</param>
		/// <param name="gt">The amount of time since the last update.</param>
		/// <param name="spawns">A list of objects to add to the world.</param>
		/// <param name="worldCollidables">All the collidables in the world.</param>
		void Spawn(IActor actor, GameTime gt, List<IWorldObject> spawns, List<ICollidable> worldCollidables);
	}
}
