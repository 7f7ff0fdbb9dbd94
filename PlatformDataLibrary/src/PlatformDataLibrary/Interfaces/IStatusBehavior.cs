/*
 * Behavior contract that adds an Extend operation on top of IBehavior.
 */
namespace PlatformDataLibrary.Interfaces
{
    public interface IStatusBehavior : IBehavior
    {
        void Extend();
    }
}
