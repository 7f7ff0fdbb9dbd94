using System;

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
	/// A behavior that can be replaced. 
	/// The behavior that replaces it then records what was replaced.
	/// </summary>
	public interface IReplacementBehavior : IExpiringBehavior
	{
		/// <summary>
		/// Used to determine which type of behavior should be replaced.
		/// </summary>
		Type typeToReplace { get; }

		/// <summary>
		/// The behavior replaced by this behavior.
		/// Used to recover the replaced behavior.
		/// </summary>
		IBehavior Replaced { get; set; }
	}
}
