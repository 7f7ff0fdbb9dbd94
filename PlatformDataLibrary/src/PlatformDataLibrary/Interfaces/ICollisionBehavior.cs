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
	/// Treats a collision as a behavior.
	/// </summary>
	public interface ICollisionBehavior : IBehavior
	{
		/// <summary>
		/// Interacts with two collidable objects.
		/// </summary>
		/// <param name="collision">The collision pair.</param>
		/// <param name="gameTime">The amount of time since the last update.</param>
		void Interact(Collision collision, GameTime gameTime);


        /// <summary>
        /// CollisionHandler calls this once per frame before any Interact call for that actor.
        /// </summary>
        void Initalize(IActor actor);

	}
}
