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
	/// Handles behaviors that have a time of action.
	/// </summary>
	public interface IExpiringBehavior : IBehavior
	{
        /// <summary>
        /// The amount of time before this behavior expires.
        /// </summary>
        int Timeout { get; set; }
        /// <summary>
        /// Method to activate the behavior.
        /// When this is called the timeout should also reset.
        /// </summary>
        void Activate();

        /// <summary>
        /// Method to deactiave the behavior.
        /// </summary>
        void Deactivate();
	}
}
