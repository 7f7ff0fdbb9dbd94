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
	/// Represents a dynamic behavior for an actor.
	/// Used by a behavior controller to update the state of an actor.
	/// </summary>
	public interface IBehavior : IWorldObject
	{
		/// <summary>
		/// Value representing if a behavior can act or not.
		/// </summary>
		bool Active
		{ 
			// When this is false, the behavior is not expected to act.
			get; 
			set; 
		}

		/// <summary>
		/// This method when called, acts on the actor passed in.
		/// </summary>
		/// <param name="actor">The actor to update.</param>
		void Act(IActor actor, GameTime gt);
	}
}
