/*
 * Describes a single contact test between two collidables. It snapshots both collision rectangles
 * at construction and computes their overlap. From that it answers whether the two collide, on
 * which side, and how far to push the collider out. IsCollided ignores self-collision and inactive
 * parties, GetDirection picks the side with the smallest edge gap, and GetBumpValue turns that
 * side into an offset.
 */
using System;
using PlatformDataLibrary.Interfaces;
using Microsoft.Xna.Framework;



namespace PlatformDataLibrary
{
    #region Collision Class

    public class Collision
    {
        public enum Direction { Up, Down, Left, Right };

        public CollisionRectangle ColliderRect;
        public CollisionRectangle CollideeRect;
        public CollisionRectangle OverlapRect;
        /// <summary>
        /// The Intersect values are signed gaps between facing edges; Y grows downward on screen,
        /// so Up means the collider's top meets the collidee's bottom.
        /// </summary>
        public float UpIntersect
        {
            get
            {
                return (ColliderRect.Top - CollideeRect.Bottom);
            }
        }
        public float DownIntersect
        {
            get
            {
                return (CollideeRect.Top - ColliderRect.Bottom);
            }
        }
        public float RightIntersect
        {
            get
            {
                return (ColliderRect.Right - CollideeRect.Left);
            }
        }
        public float LeftIntersect
        {
            get
            {
                return (CollideeRect.Right - ColliderRect.Left);
            }
        }
        public ICollidable Collider;
        public ICollidable Collidee;

        public Collision(ICollidable collider, ICollidable collidee)
        {
            Collider = collider;
            Collidee = collidee;
            // Rectangles are read only once, here; Platform builds a fresh rectangle on each read,
            // so later moves do not update this Collision.
            ColliderRect = Collider.CollisionRectangle;
            CollideeRect = Collidee.CollisionRectangle;
            OverlapRect = GetOverlapRect(ColliderRect, CollideeRect);
        }

        /// <summary>
        /// Intersection of a and b. When the rectangles do not overlap, the width or height comes
        /// out zero or negative, which Exists treats as empty. For example, a spanning x 0..10 and
        /// b spanning x 8..20 give Left 8, Right 10 and width 2.
        /// </summary>
        public CollisionRectangle GetOverlapRect(CollisionRectangle a, CollisionRectangle b)
        {
            var l = Math.Max(a.Left, b.Left);
            var r = Math.Min(a.Right, b.Right);
            var t = Math.Max(a.Top, b.Top);
            var bo = Math.Min(a.Bottom, b.Bottom);
            return new CollisionRectangle(new Vector2(l, t), new Vector2(r - l, bo - t));
        }

        public bool IsCollided()
        {
            // An object is never reported as colliding with itself.
            if (Collidee.Equals(Collider))
                return false;

            if (Collider.Active && Collidee.Active)
            {
                // Exists needs positive width and height, so rectangles that only touch along an
                // edge do not collide.
                if (OverlapRect.Exists())
                    return true;
                else
                    return false;
            }

            return false;
        }

        /// <summary>
        /// A vertical vector (X zero) yields float.MaxValue instead of dividing by zero.
        /// </summary>
        private float Slope(Vector2 vector2)
        {
            if (vector2.X == 0)
                return float.MaxValue;
            return vector2.Y / vector2.X;
        }
        /// <summary>
        /// The side with the smallest absolute gap between facing edges is taken as the contact
        /// side. For example, a collider spanning y 90..120 over a collidee whose top is at 118 has
        /// a down gap of 2; when the other gaps are larger, the result is Down.
        /// </summary>
        public Direction GetDirection()
        {
            var left = Math.Abs(ColliderRect.Left - CollideeRect.Right);
            var right = Math.Abs(ColliderRect.Right - CollideeRect.Left);
            var up = Math.Abs(ColliderRect.Top - CollideeRect.Bottom);
            var down = Math.Abs(ColliderRect.Bottom - CollideeRect.Top);
            float[] comparableFloats = new float[] {left, right, up, down};
            return leastOf(comparableFloats);
        }

        private Direction leastOf(float[] comparableFloats)
        {
            var min = comparableFloats[0];
            for (int i = 1; i < 4; i++)
            {
                if (comparableFloats[i] < min)
                    min = comparableFloats[i];
            }
            // Ties go to the first match in the order Left, Right, Up, Down.
            if (min == comparableFloats[0])
            {
                return Direction.Left;
            }
            else if (min == comparableFloats[1])
            {
                return Direction.Right;
            }
            else if (min == comparableFloats[2])
            {
                return Direction.Up;
            }
            else if (min == comparableFloats[3])
            {
                return Direction.Down;
            }
            else
                return Direction.Down;
        }

        /// <summary>
        /// Zero velocity on an axis takes the Left or Up gap.
        /// </summary>
        private Vector2 GetIntersection(Vector2 Velocity)
        {
            return new Vector2
            {
                X = (Velocity.X > 0 ? RightIntersect : LeftIntersect),
                Y = (Velocity.Y > 0 ? DownIntersect : UpIntersect)
            };
        }

        /// <summary>
        /// Offset that moves the collider back to the collidee's edge on side d, less one pixel: the
        /// one pixel of overlap left lets the next test find the contact again, so a standing actor
        /// keeps NoDown.
        /// </summary>
        public Vector2 GetBumpValue(Direction d)
        {
            switch (d)
            {
                case Direction.Up:
                    // For example, a collidee bottom at 100 and a collider top at 95 give an
                    // offset of 4, moving the collider's top to 99, one pixel inside.
                    return new Vector2(0, CollideeRect.Bottom - ColliderRect.Top - 1);

                case Direction.Down:
                    return new Vector2(0, CollideeRect.Top - ColliderRect.Bottom + 1);

                case Direction.Right:
                    return new Vector2(CollideeRect.Left - ColliderRect.Right + 1, 0);

                case Direction.Left:
                    return new Vector2(CollideeRect.Right - ColliderRect.Left - 1, 0);

                default:
                    // Reached only for a value outside the four named directions.
                    throw new Exception("Something Busted in Bump value");
            }
        }
    }
}
#endregion
