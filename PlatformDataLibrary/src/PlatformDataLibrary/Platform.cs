/*
 * A fixed, always-active collidable box given by Position and Size.
 */
using Microsoft.Xna.Framework;
using PlatformDataLibrary.Interfaces;

namespace PlatformDataLibrary
{
    public class Platform : ICollidable
    {
        public Vector2 Position;
        public Vector2 Size;

        public Platform(){
        }

        public Platform(Vector2 Position, Vector2 Size)
        {
            this.Position = Position;
            this.Size = Size;
        }
        #region ICollidable Members

        public CollisionRectangle CollisionRectangle
        {
            // Built fresh on each read, so changes to Position or Size show at once and callers
            // cannot move the platform through the returned rectangle.
            get { return new CollisionRectangle(Position, Size); }
        }

        /// <summary>
        /// Always reports true and ignores writes, so IsCollided never skips a platform as
        /// inactive.
        /// </summary>
        public bool Active
        {
            get { return true; }
            set
            {
                //should not be able to change
            }
        }
        #endregion
    }
}
