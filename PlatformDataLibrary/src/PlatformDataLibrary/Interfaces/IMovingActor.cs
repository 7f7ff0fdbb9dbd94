using Microsoft.Xna.Framework;

namespace PlatformDataLibrary.Interfaces
{
    /// <summary>
    /// An actor with position, velocity and a bump vector that can move and be bumped.
    /// </summary>
    public interface IMovingActor : IActor
    {
        /// <summary>
        /// Method to bump an actor
        /// </summary>
        void Bump(GameTime gameTime);

		/// <summary>
		/// The position of the actor in the game world.
		/// </summary>
		Vector2 Position { get; set; }

		/// <summary>
		/// Velocity vector of an actor.
		/// </summary>
		Vector2 CurrentVelocity { get; set; }

		/// <summary>
		/// The previous velocity.
		/// </summary>
		Vector2 PreviousVelocity { get; set; }

		/// <summary>
		/// The vector for when an actor is bumped.
		/// </summary>
		Vector2 BumpVector { get; set; }
        
        /// <summary>
        /// Moves an actor.
        /// </summary>
        void Move(GameTime gameTime);
    }
}
