/*
 * Models one player's character: it owns an animation set, a dictionary of boolean flags and a
 * BehaviorController built in InitBehaviors, and exposes velocity, position, bump and restriction
 * hooks for those behaviors to drive. Each frame Move clamps velocity by the direction and Stunned
 * flags, turns it into a per-tick step and adds it to position; CleanUp then keeps it as
 * PreviousVelocity and zeroes the per-frame values. Die hides and deactivates the actor, shows its
 * corpse at the death spot and asks the referee whether a respawn is allowed. The flags dictionary
 * is state shared by Draw, Move, Die and the behaviors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PlatformDataLibrary;
using PlatformDataLibrary.Interfaces;
using static RangerWars.Behavior;

namespace RangerWars
{
    public class PlayerActor : IDrawableWithLinger, IMovingActor, ICollidable
    {
        public Referee referee;
        public int Stock;
        public int Score;

        /// <summary>
        /// Drawn and collision size; starts at Utils.RangerSize and changes only through AdjustSize
        /// and AddToSize.
        /// </summary>
        public Vector2 size = Utils.RangerSize;

        bool visible = false;
        bool active = false;

        Texture2D texture;

        /// <summary>
        /// Every key this class reads is added by InitBehaviors with fullInit true; without that
        /// call the indexers throw KeyNotFoundException.
        /// </summary>
        Dictionary<string, bool> flags = new Dictionary<string, bool>();
        BehaviorController behaviorList;
        Vector2 bumpVector = Vector2.Zero;

        Vector2 position = new Vector2();
        public PlayerIndex PlayerIndex;
        public Animation CurrentAnimation;
        public Dictionary<string, Animation> Animations;
        public RangerCorpse Corpse;
        public Texture2D lifeicon;

        /// <summary>
        /// InitBehaviors runs before InitInternals and the referee call, so the flags and behavior
        /// list already exist; Animations must hold "Stand" and "Squish" entries, which
        /// InitInternals looks up.
        /// </summary>
        public PlayerActor(Dictionary<string, Animation> Animations, PlayerIndex pi, Referee referee, Texture2D lifeicon)
        {
            this.Animations = Animations;
            this.InitBehaviors(pi, true);
            this.PlayerIndex = pi;
            this.InitInternals();
            this.referee = referee;
            this.referee.StartState(this);
            this.lifeicon = lifeicon;
        }

        private void InitInternals()
        {
            this.CurrentAnimation = Animations["Stand"];
            // The corpse takes the texture of the Squish animation's current frame, its first
            // unless that animation has already been advanced.
            this.Corpse = new RangerCorpse(Animations["Squish"].CurrentFrame.Texture);
            this.previousVelocity = Vector2.Zero;
            this.currentVelocity = Vector2.Zero;
            this.BumpVector = Vector2.Zero;
            this.visible = false;
            this.active = false;
        }

        /// <summary>
        /// A unit of stock counts as 100 points: Stock 3 with Score 42 gives 342, which outranks
        /// Stock 2 with Score 99 at 299.
        /// </summary>
        public int getWeight()
        {
            return Stock * 100 + Score;
        }

        string name;
        /// <summary>
        /// Falls back to a name from PlayerIndex until one is assigned; assigning null restores the
        /// fallback.
        /// </summary>
        public string Name
        {
            get
            {
                if (name == null)
                {
                    return NameFromIndex(this.PlayerIndex);
                }
                else
                {
                    return this.name;
                }
            }
            set { this.name = value; }
        }

        private string NameFromIndex(PlayerIndex PlayerIndex)
        {
            switch (PlayerIndex)
            {
                case PlayerIndex.One:
                    return "Player1";
                case PlayerIndex.Two:
                    return "Player2";
                case PlayerIndex.Three:
                    return "Player3";
                case PlayerIndex.Four:
                    return "Player4";
                default:
                    return "Who?";
            }
        }

        /// <summary>
        /// With fullInit true the flags are added, so the dictionary must not hold them yet, since
        /// Dictionary.Add throws on a duplicate key; with false the existing entries are
        /// overwritten. Both paths rebuild the behavior list from scratch, dropping anything added
        /// since, such as a DeadBehavior from Die.
        /// </summary>
        public void InitBehaviors(PlayerIndex pi, bool fullInit)
        {
            behaviorList = new BehaviorController();
            behaviorList.Add(new RespawnBehavior());
            behaviorList.Add(new LeftRightMoveBehavior(Utils.RangerTerminalHorizontalSpeed, Utils.RangerHorizontalAccel));
            behaviorList.Add(new GravityBehavior());
            behaviorList.Add(new PlatformCollisionBehavior());
            behaviorList.Add(new RangerCollisionBehavior());
            behaviorList.Add(new ScreenWrapBehavior(Utils.NullZoneConstant));
            behaviorList.Add(new PlayerAnimationBehavior());
            behaviorList.Add(new CorpseBehavior());
            behaviorList.Add(new KillingSpreeBehavior());
            behaviorList.Add(new XKillBehavior());
            behaviorList.Add(new DieIfCrushedBehavior());

            if (fullInit)
            {
                flags.Add("Respawn", true);
                flags.Add("Death", false);
                flags.Add("Kill", false);
                flags.Add("OnPlatform", false);
                flags.Add("NoLeft", false);
                flags.Add("NoRight", false);
                flags.Add("NoUp", false);
                flags.Add("NoDown", false);
                flags.Add("Jumping", false);
                flags.Add("Facing", false);
                flags.Add("OnElevator", false);
                flags.Add("Stunned", false);
                flags.Add("OnRoof", false);
                flags.Add("Stats", false);
                flags.Add("CanEnd", false);
            }
            else
            {
                // The reset path leaves Respawn untouched, so the value Die stored from the
                // referee survives a rebuild.
                flags["Death"] = false;
                flags["Kill"] = false;
                flags["OnPlatform"] = false;
                flags["NoLeft"] = false;
                flags["NoRight"] = false;
                flags["NoUp"] = false;
                flags["NoDown"] = false;
                flags["Jumping"] = false;
                flags["Facing"] = false;
                flags["OnElevator"] = false;
                flags["Stunned"] = false;
                flags["OnRoof"] = false;
                flags["Stats"] = false;
                flags["CanEnd"] = false;

            }
            // JumpBehavior is added last and is the only behavior given the player index.
            behaviorList.Add(new JumpBehavior(Utils.MaximumJumpTime, pi));
        }

        private Microsoft.Xna.Framework.Rectangle DrawRectangle
        {
            get { return Utils.ToRectangle(position, size); }
        }

        #region " IDrawable "
        
        public void Draw(SpriteBatch sb)
        {
            // Facing true draws the texture as is and false mirrors it; the animation's Origin is
            // passed as the draw origin in texture pixels.
            sb.Draw(
                CurrentAnimation.CurrentFrame.Texture,
                DrawRectangle,
                null,
                Color.White,
                0f,
                CurrentAnimation.Origin,
                flags["Facing"] ? SpriteEffects.None : SpriteEffects.FlipHorizontally,
                0.0f
            );
        }
        #endregion

        #region " IWorldObject "

        /// <summary>
        /// The setter ignores its value, so the controller is replaced only through InitBehaviors.
        /// </summary>
        public BehaviorController BehaviorController
        {
            get
            {
                return behaviorList;
            }
            set { }
        }

        private Vector2 previousVelocity;
        public Vector2 PreviousVelocity
        {
            get { return previousVelocity; }

            set { previousVelocity = value; }
        }

        public Vector2 Position
        {
            get
            {
                return position;
            }
            set
            {
                this.position = value;
            }
        }

        private Vector2 currentVelocity;
        public Vector2 CurrentVelocity
        {
            get
            {
                return this.currentVelocity;
            }
            set
            {
                this.currentVelocity = value;
            }
        }

        /// <summary>
        /// Restrictions are applied before truncation and the per-tick conversion, so the step
        /// added to position comes from the clamped velocity.
        /// </summary>
        public void Move(GameTime gt)
        {
            this.CurrentVelocity = PreventMove(this.flags, this.CurrentVelocity);
            this.CurrentVelocity = Utils.Truncate(CurrentVelocity);
            this.position += Utils.ToTickVelocity(CurrentVelocity, gt);
        }

        private void AdjustFacing()
        {
            if (CurrentVelocity.X == 0)
                return;
            Flags["Facing"] = (CurrentVelocity.X > 0);
        }

        /// <summary>
        /// Each flag zeroes only the component heading toward its side and Stunned overrides them
        /// all: (-3, 2) with NoLeft gives (0, 2), with NoLeft and NoDown gives (0, 0), and with
        /// Stunned gives (0, 0).
        /// </summary>
        private Vector2 PreventMove(Dictionary<string, bool> flags, Vector2 velocity)
        {
            if (flags["NoLeft"] && velocity.X < 0)
                velocity.X = 0;

            if (flags["NoRight"] && velocity.X > 0)
                velocity.X = 0;

            if (flags["NoUp"] && velocity.Y < 0)
                velocity.Y = 0;

            if (flags["NoDown"] && velocity.Y > 0)
                velocity.Y = 0;
            if (flags["Stunned"])
            {
                velocity = Vector2.Zero;
            }
            return velocity;
        }

        /// <summary>
        /// Ends a frame: the velocity just used becomes PreviousVelocity, current velocity and bump
        /// start the next frame at zero, then the behaviors clean up their own state.
        /// </summary>
        public void CleanUp()
        {
            // cleanup from previous frame
            previousVelocity = currentVelocity;
            currentVelocity = Vector2.Zero;
            BumpVector = Vector2.Zero;
            behaviorList.CleanUp();
        }

        /// <summary>
        /// The hit box keeps the full height but is shifted right by size.X / HitBoxReduction and
        /// narrowed by half that amount, so it differs from DrawRectangle.
        /// </summary>
        Vector2 collisionPosition
        {
            get { return new Vector2(Position.X + size.X / Utils.HitBoxReduction, Position.Y); }
        }

        Vector2 collisionSize
        {
            get { return new Vector2((size.X - size.X / (Utils.HitBoxReduction * 2)), size.Y); }
        }

        public CollisionRectangle CollisionRectangle
        {
            get { return new CollisionRectangle(collisionPosition, collisionSize); }
        }

        /// <summary>
        /// Status behaviors that can expire get a zero Timeout. The corpse takes the current
        /// position and facing, the referee's answer is stored in the Respawn flag, and when no
        /// respawn is allowed a DeadBehavior is appended.
        /// </summary>
        internal void Die()
        {
            Active = false;
            Visible = false;
            foreach (var behavior in this.BehaviorController)
            {
                var statusBehavior = behavior as IStatusBehavior;
                if (statusBehavior != null)
                {
                    var expiringBehavior = statusBehavior as IExpiringBehavior;
                    if (expiringBehavior != null)
                    {
                        expiringBehavior.Timeout = 0;
                    }
                }
            }
            this.Corpse.ActivateRangerCorpse(position, flags["Facing"]);
            flags["Respawn"] = this.referee.CanRespawn(this);
            if (!flags["Respawn"])
            {
                behaviorList.Add(new DeadBehavior());
            }
        }

        public bool Visible
        {
            get
            {
                return visible;
            }
            set { this.visible = value; }
        }

        public bool Active
        {
            get
            {
                return active;
            }
            set { this.active = value; }
        }

        public Vector2 BumpVector
        {
            get
            {
                return bumpVector;
            }
            set
            {
                bumpVector = value;
            }
        }

        /// <summary>
        /// Adds the accumulated BumpVector straight to position without Move's restriction checks;
        /// CleanUp zeroes it afterwards.
        /// </summary>
        public void Bump(GameTime gameTime)
        {
            this.Position += this.BumpVector;
        }

        /// <summary>
        /// Clears only the four direction blocks; other flags such as Stunned are left as they are.
        /// </summary>
        public void ResetRestrictions(GameTime gameTime)
        {
            Flags["NoLeft"] = false;
            Flags["NoRight"] = false;
            Flags["NoDown"] = false;
            Flags["NoUp"] = false;
        }

        /// <summary>
        /// The corpse shows only while its TimeActive is positive, so it can stay on screen after
        /// the actor is hidden.
        /// </summary>
        public void DrawLinger(SpriteBatch sb)
        {
            this.Corpse.Draw(sb);
        }

        /// <summary>
        /// Replaces size with a multiple of the base size, dropping any AddToSize growth;
        /// AdjustSize(2) then AddToSize((4, 0)) gives 2 * RangerSize + (4, 0).
        /// </summary>
        internal void AdjustSize(float sizefactor)
        {
            size = sizefactor * Utils.RangerSize;
        }

        internal void AddToSize(Vector2 add)
        {
            size += add;
        }

        public Dictionary<string, bool> Flags
        {
            get { return flags; }
        }

        /// <summary>
        /// Always false, and the setter ignores its value.
        /// </summary>
        public bool ShouldBeRemoved
        {
            get { return false; }
            set { }
        }
        #endregion

    }
}
