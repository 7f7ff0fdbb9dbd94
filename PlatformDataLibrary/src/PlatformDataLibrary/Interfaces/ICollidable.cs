namespace PlatformDataLibrary.Interfaces
{
	/// <summary>
	/// Used for collidable object
	/// </summary>
	public interface ICollidable
	{
		/// <summary>
		/// The collision rectangle attached to this collidable.
		/// </summary>
		CollisionRectangle CollisionRectangle { get; }

		/// <summary>
		/// The dirty bit for a collidable.
		/// </summary>
		bool Active { get; set; }
	}
}
