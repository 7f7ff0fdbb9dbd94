/*
 * Exposes the world's actor, drawable and collidable lists, which the handlers read and append to
 * directly.
 */
using System.Collections.Generic;

using PlatformDataLibrary.Interfaces;

namespace PlatformDataLibrary
{
    public interface IWorld
    {
        List<IActor> Actors { get; }

        List<IDrawable> WorldDrawables { get; }

        List<ICollidable> WorldCollidables { get; }
    }
}
