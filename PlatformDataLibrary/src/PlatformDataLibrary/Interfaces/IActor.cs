using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;


namespace PlatformDataLibrary.Interfaces
{
	/// <summary>
	/// Represents an actor in the game.
	/// </summary>
	public interface IActor : IWorldObject
	{ 
		/// <summary>
		/// The behaviors of this actor.
		/// </summary>
		BehaviorController BehaviorController { get; }

		/// <summary>
		/// Whether or not this actor should be removed.
		/// </summary>
		bool ShouldBeRemoved { get; set; }

		/// <summary>
		/// First act to occur on an actor. 
		/// </summary>
		void CleanUp();


		/// <summary>
		/// Ensures that the actor can move again if the cooldown has expired.
		/// </summary>
		/// <param name="gameTime">The amount of time since the last update.</param>
        void ResetRestrictions(GameTime gameTime);

		/// <summary>
		/// Named boolean state of the actor, keyed by string.
		/// </summary>
		Dictionary<string, bool> Flags { get; }
    }
}
