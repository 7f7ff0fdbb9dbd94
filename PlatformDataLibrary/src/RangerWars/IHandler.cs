/*
 * Processes actor behaviors by type: CanHandle selects a behavior, Handle applies it to an actor,
 * and Update supplies the world.
 */
using Microsoft.Xna.Framework;

using PlatformDataLibrary;
using PlatformDataLibrary.Interfaces;

namespace RangerWars
{
	public interface IHandler
    {
        bool CanHandle(IBehavior behavior);

        void Handle(IBehavior behavior, IActor actor, GameTime gameTime);

        void Finish();

        void Update(IWorld world);

        void End(IActor actor, GameTime gameTime);
    }
}
