namespace PlatformDataLibrary.Interfaces
{
    /// <summary>
    /// Marks anything that lives in the game world.
    /// </summary>
    public interface IWorldObject
    {
    }
}
