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
	/// Represents a movement behavior for an actor.
	/// </summary>
	public interface IMovementBehavior : IBehavior
	{
        /// <summary>
        /// Adjusts a movable actor.
        /// </summary>
        /// <param name="ma">The movable actor.</param>
        void Adjust(IMovingActor ma, GameTime gameTime);
    }
}
