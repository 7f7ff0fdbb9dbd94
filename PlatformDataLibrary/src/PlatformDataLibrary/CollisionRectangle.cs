/*
 * An axis-aligned rectangle stored as a top-left Position plus a Size, with its edges derived on
 * each read. A second constructor carves a quarter-height strip out of another rectangle. The +
 * and - operators shift by a vector and return a new rectangle, leaving the original unchanged.
 */
using Microsoft.Xna.Framework;
namespace PlatformDataLibrary
{
    public class CollisionRectangle
    {
        public Vector2 Position;
        public Vector2 Size;
        public float Left
        {
            get { return Position.X; }
        }
        public float Right
        {
            get { return Position.X + Size.X; }
        }
        public float Top
        {
            get { return Position.Y; }
        }
        public float Bottom
        {
            get { return Position.Y + Size.Y; }
        }

        public CollisionRectangle(Vector2 position, Vector2 size)
        {
            Position = position;
            Size = size;
        }

        /// <summary>
        /// Box types other than TopQuarter and BottomQuarter leave Position and Size at zero, which
        /// Exists reports as empty.
        /// </summary>
        public CollisionRectangle(CollisionRectangle rect, CollisionBoxType type)
        {
            switch (type)
            {
                case CollisionBoxType.TopQuarter:
                    TopQuarter(rect, ref Position, ref Size);
                    break;
                case CollisionBoxType.BottomQuarter:
                    BottomQuarter(rect, ref Position, ref Size);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Called with this instance's own fields by ref, so assigning the parameters sets this
        /// rectangle.
        /// </summary>
        private void BottomQuarter(CollisionRectangle rect, ref Vector2 Position, ref Vector2 Size)
        {

            // For example, a rectangle at y 0 that is 40 high gives a strip starting at y 30 that
            // is 10 high.
            Position = rect.Position + new Vector2(0, (3f / 4) * rect.Size.Y);
            Size = rect.Size * new Vector2(1, 1f / 4);
        }

        private void TopQuarter(CollisionRectangle rect, ref Vector2 Position, ref Vector2 Size)
        {
            Position = rect.Position;
            Size = rect.Size * new Vector2(1, 1f / 4);
        }
        public static CollisionRectangle operator +(CollisionRectangle LHS, Vector2 RHS)
        {
            return new CollisionRectangle(LHS.Position + RHS, LHS.Size);
        }

        public static CollisionRectangle operator -(CollisionRectangle LHS, Vector2 RHS)
        {
            return new CollisionRectangle(LHS.Position - RHS, LHS.Size);
        }

        /// <summary>
        /// A zero or negative width or height counts as empty, as GetOverlapRect produces for
        /// separated rectangles.
        /// </summary>
        public bool Exists()
        {
            return ((Size.X > 0) && (Size.Y > 0));
        }

    }
}
