/*
 * A Platform that carries a Direction vector; the parameterless constructor leaves Position, Size
 * and Direction at zero.
 */
using Microsoft.Xna.Framework;
namespace PlatformDataLibrary
{
    public class ConveyorPlatform : Platform
    {
        public ConveyorPlatform() : base(){
        }

        public ConveyorPlatform(Vector2 Position, Vector2 Size, Vector2 Direction) : base(Position, Size)
        {
            this.Direction = Direction;
        }
        public Vector2 Direction { get; set; }
    }
}
