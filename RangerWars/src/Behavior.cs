/*
 * Defines the per-tick behaviors that drive rangers, fireballs, speed particles and moving
 * platforms: movement adjusters that build velocity, collision reactions, timed status effects and
 * spawners that add new world objects. The behaviors talk to each other mostly through string keys
 * in an actor's Flags dictionary. Collision behaviors write entries such as NoDown, NoUp, NoLeft,
 * NoRight, Kill and Death, and the jump, animation, announcer and death-check behaviors read them.
 * Timed effects subtract elapsed milliseconds from Timeout. Several of them switch other behaviors
 * in the victim's BehaviorController off in Activate and back on in Deactivate. Spawners append
 * powerups, fireballs or particles to the spawn list they are handed each tick.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using PlatformDataLibrary;
using PlatformDataLibrary.Interfaces;
using System.Threading;
using RangerWars;

namespace RangerWars {
    /// <summary>
    /// Only a container: every behavior is a nested class, so outside code names them as
    /// Behavior.X.
    /// </summary>
    public class Behavior {
        /// <summary>
        /// Turns left-stick input into horizontal velocity for a player, with acceleration while
        /// the stick is held, friction when it is released and a hard cap at the terminal speed.
        /// </summary>
        public class LeftRightMoveBehavior : IMovementBehavior {
            private float FrictionValue;
            private float TerminalHorizontalSpeed;
            private float HorizontalAccel;

            public LeftRightMoveBehavior(float TerminalHorizantalSpeed, float HorizantalAccel) {
                TerminalHorizontalSpeed = TerminalHorizantalSpeed;
                HorizontalAccel = HorizantalAccel;
                // Friction is in speed per second, set so that a ranger moving at terminal speed
                // coasts to a stop in 0.35 s. With a terminal speed of 7, FrictionValue is 20, and
                // each 16 ms tick removes 0.32.
                FrictionValue = TerminalHorizantalSpeed/.35f;
            }

            public void Act(IActor actor, GameTime gt){

            }

            /// <summary>
            /// Starts from last tick's horizontal velocity and only changes X. The result is added
            /// to CurrentVelocity, so gravity and the other movement behaviors add their own parts
            /// to the same vector.
            /// </summary>
            public void Adjust(IMovingActor actor, GameTime gt) {
                
                PlayerActor player = actor as PlayerActor;
                Vector2 runVector = new Vector2(actor.PreviousVelocity.X,0);
                GamePadState PadState = GamePad.GetState(player.PlayerIndex);
                GamePadThumbSticks leftStick = PadState.ThumbSticks;
                // Stick deflection inside the neutral zone counts as released, so a slightly
                // off-centre stick still gets friction instead of a tiny push.
                if(Math.Abs(leftStick.Left.X) > Utils.ControllerNeutralZone) {
                    runVector = MoveInvoked(actor, gt, runVector);

                    if(player != null) {
                        player.CurrentAnimation = player.Animations["Walk"];
                        // Facing follows the stick, not the motion, so the stored Facing flag
                        // (read by the fireball launcher) can differ from the direction of travel.
                        bool isFacingRight = ((GamePad.GetState(player.PlayerIndex).ThumbSticks.Left.X) > 0);
                        actor.Flags["Facing"] = isFacingRight;
                        // Skid plays when the stick points against the current run direction, for
                        // example stick right while runVector.X is still -3 from running left.
                        if(isFacingRight && (runVector.X <0) || (!isFacingRight && (runVector.X >0)))
                            player.CurrentAnimation = player.Animations["Skid"];
                    }
                }
                else {
                    if(player != null)
                        player.CurrentAnimation = player.Animations["Stand"];
                    // Friction only applies when there is no input, so holding the stick against
                    // your motion slows the ranger through acceleration alone.
                    runVector = ApplyFriction(actor,gt,runVector);
                }
                actor.CurrentVelocity += runVector;
                // Capping comes after the add, so the limit covers the combined CurrentVelocity,
                // not just this behavior's share.
                CapSpeed(actor);
            }

            private void CapSpeed(IMovingActor actor) {
                if(actor.CurrentVelocity.X > TerminalHorizontalSpeed) {
                    actor.CurrentVelocity = new Vector2(TerminalHorizontalSpeed, actor.CurrentVelocity.Y);
                }
                if(actor.CurrentVelocity.X < (TerminalHorizontalSpeed * -1)) {
                    actor.CurrentVelocity = new Vector2((TerminalHorizontalSpeed * -1), actor.CurrentVelocity.Y);
                }
            }

            /// <summary>
            /// Moves X toward zero by FrictionValue times the elapsed seconds and clamps at zero,
            /// so friction can stop the ranger but never reverses it.
            /// </summary>
            private Vector2 ApplyFriction(IActor actor, GameTime gt, Vector2 runVector) {
                if( runVector.X >0) {
                    runVector.X -= ((FrictionValue * gt.ElapsedGameTime.Milliseconds) / 1000);
                    if(runVector.X < 0)
                        runVector.X = 0;
                }
                else {
                    runVector.X += ((FrictionValue * gt.ElapsedGameTime.Milliseconds) / 1000);
                    if(runVector.X > 0)
                        runVector.X = 0;
                }
                return runVector;
            }

            /// <summary>
            /// Acceleration scales with how far the stick is pushed. At X = 0.5, HorizontalAccel =
            /// 20 and a 16 ms tick the ground gain is 0.5 × 20 × 16 / 1000 = 0.16.
            /// </summary>
            private Vector2 MoveInvoked(IActor actor, GameTime gt, Vector2 runVector) {
                PlayerActor player = actor as PlayerActor;
                // NoDown is set by platform collisions when something is underneath, so a false
                // value means airborne, and air control uses the AirImpulse multiplier.
                if(!actor.Flags["NoDown"]) {                    // Is the rider in the air?

                    runVector.X += (((GamePad.GetState(player.PlayerIndex).ThumbSticks.Left.X *
                                                (HorizontalAccel* Utils.AirImpulse)) * gt.ElapsedGameTime.Milliseconds) / 1000);
                
                }
                else {
                    runVector.X += (((GamePad.GetState(player.PlayerIndex).ThumbSticks.Left.X *
                                    HorizontalAccel * gt.ElapsedGameTime.Milliseconds) / 1000));
                }

                return runVector;
            }

            public bool Active { get; set; }
        }

        /// <summary>
        /// Turns overlaps with platforms into blocking flags, bump corrections and ride effects for
        /// conveyors and elevators.
        /// </summary>
        public class PlatformCollisionBehavior : ICollisionBehavior {
            /// <summary>
            /// These fields keep their values across every Interact call until Initalize clears
            /// them, so the side flags written at the end build up over all platforms the actor
            /// touches between resets.
            /// </summary>
            bool Up = false;
            bool Down = false;
            bool Left = false;
            bool Right = false;
            /// <summary>
            /// Roof is not cleared by Initalize; it carries the A-button state for roof zones from
            /// one call to the next.
            /// </summary>
            bool Roof = false;
            
            public void Interact(Collision collision, GameTime gameTime) {
                Platform p = collision.Collidee as Platform;
                IMovingActor movingCollider = collision.Collider as IMovingActor;
                bool DownOverlaps = false;
                

                if( (p != null) && (movingCollider != null) ) {
                    Collision.Direction dir = collision.GetDirection();

                    // A roof zone that the actor has sunk into is handled entirely by
                    // HandleRoofZone, and the direction switch is skipped for it.
                    if(!HandleRoofZone(p, movingCollider, collision)) {
                        switch(dir) {
                            case Collision.Direction.Up:
                                // Jump-through platforms return here before any flag is written,
                                // so the actor passes through them from below and from the sides.
                                if(p is JumpThroughPlatform)
                                    return;
                                Up = true;
                                break;
                            case Collision.Direction.Down:
                                Down = true;
                                // Counts as landing on top only if the overlap is smaller than
                                // this tick's vertical travel, or the JumpThroughThreshold when
                                // that is larger. Falling 6 units per tick into a platform 4 units
                                // deep qualifies, so a jump-through platform only catches actors
                                // coming down onto it.
                                if(collision.Collider.CollisionRectangle.Bottom - collision.Collidee.CollisionRectangle.Top < (WithinThreshold(movingCollider.CurrentVelocity.ToTickVelocity(gameTime).Y))) {
                                    DownOverlaps = true;

                                    if(p is ConveyorPlatform) {
                                        ConveyorPlatform conveyor = p as ConveyorPlatform;
                                        // The conveyor's Direction is added again on each landing
                                        // collision, carrying the rider along.
                                        movingCollider.CurrentVelocity += conveyor.Direction;
                                    }

                                    movingCollider.Flags["OnElevator"] = false;
                                    if(p is ElevatorPlatform) {
                                        ElevatorPlatform elevator = p as ElevatorPlatform;
                                        // The rider takes the elevator's vertical speed. Down is
                                        // cleared so NoDown stays false, and the OnElevator flag
                                        // is what still lets JumpBehavior start a jump.
                                        movingCollider.CurrentVelocity = new Vector2(movingCollider.CurrentVelocity.X, elevator.CurrentVelocity.Y);
                                        Down = false;
                                        movingCollider.Flags["OnElevator"] = true;
                                    }
                                }
                                break;
                            case Collision.Direction.Left:
                                if(p is JumpThroughPlatform)
                                    return;
                                Left = true;
                                break;
                            case Collision.Direction.Right:
                                if(p is JumpThroughPlatform)
                                    return;
                                Right = true;
                                break;
                        }
                    }

                    //DownOverlaps is for platforms that can be bumped up, but not jumped through
                    
                    if(!(p is JumpThroughPlatform) || DownOverlaps) {
                        // Roof zones never bump. HandleRoofZone keeps the actor up by setting
                        // NoDown instead of pushing it out.
                        if(!(p is RoofZonePlatform))
                            movingCollider.BumpVector = Utils.BumpAdjust(collision.GetBumpValue(dir), movingCollider.BumpVector);
                        // NoDown is only rewritten in this branch, so a jump-through platform that
                        // was not landed on leaves the value from earlier collisions alone.
                        movingCollider.Flags["NoDown"] = Down;
                    }

                    
                    
                    movingCollider.Flags["NoLeft"] = Left;
                    movingCollider.Flags["NoRight"] = Right;
                    movingCollider.Flags["NoUp"] = Up;

                }
            }

            /// <summary>
            /// Returns false for anything other than a roof zone, and for an actor whose bottom has
            /// not gone below the zone's top. In both cases the normal direction handling runs.
            /// </summary>
            private bool HandleRoofZone(Platform p, IMovingActor actor, Collision collision) {
                if( !(p is RoofZonePlatform))
                    return false;
                if(collision.Collider.CollisionRectangle.Bottom <= collision.Collidee.CollisionRectangle.Top)
                    return false;

                PlayerActor playerActor = actor as PlayerActor;
                GamePadState gamePadState = GamePad.GetState(playerActor.PlayerIndex);
                GamePadButtons gamePadButtons = gamePadState.Buttons;
                // Tracing the A button: while it is released, Roof becomes true and NoDown is set.
                // On the first tick it is pressed, Roof is true, so the block runs again: Roof
                // turns false and NoDown is set one last time. From then on, while A is held,
                // nothing here sets NoDown.
                if(gamePadButtons.A != ButtonState.Pressed || Roof) {
                    Roof = !(GamePad.GetState(playerActor.PlayerIndex).Buttons.A == ButtonState.Pressed);
                    actor.Flags["NoDown"] = true;
                }

                // Returns true even when the block above was skipped, so a held A still bypasses
                // the direction switch for this platform.
                return true;
            }

            /// <summary>
            /// Returns the larger of the tick speed and JumpThroughThreshold, so slow or upward
            /// movement still gets a minimum landing window.
            /// </summary>
            private float WithinThreshold(float p) {
                return (p > Utils.JumpThroughThreshold) ? p : Utils.JumpThroughThreshold;
            }

            /// <summary>
            /// Clears the accumulated side flags and the elevator flag. Roof is deliberately kept.
            /// </summary>
            public void Initalize(IActor actor) {
                Up = false;
                Down = false;
                Left = false;
                Right = false;
                actor.Flags["OnElevator"] = false;
            }

            public void Act(IActor actor, GameTime gt){

            }
            public bool Active { get; set; }
        }

        /// <summary>
        /// Handles ranger-on-ranger contact: landing on top kills the other player, and side
        /// contact pushes the two apart.
        /// </summary>
        public class RangerCollisionBehavior : ICollisionBehavior {
            private float threshold = .5f;
            public void Interact(Collision collision, GameTime gameTime) {
                PlayerActor playerActor = collision.Collider as PlayerActor;
                PlayerActor p = collision.Collidee as PlayerActor;
                if(p == null || playerActor == null) {
                    return;
                }

                // Both actors must be PlayerActors and really overlap; any other pairing is
                // ignored.
                if(collision.IsCollided()) {
                    ExecuteCollision(playerActor, p, gameTime, collision);
                }
            }

            /// <summary>
            /// Virtual so power-ups can change what contact does. Up contact is ignored here; the
            /// ranger underneath gets the Down case in its own collision.
            /// </summary>
            protected virtual void ExecuteCollision(PlayerActor playerActor, PlayerActor p, GameTime gameTime, Collision c) {

                Collision.Direction dir = c.GetDirection();
                if(dir == Collision.Direction.Down) {
                    PerformStomp(playerActor, p, gameTime);
                }
                else if(dir == Collision.Direction.Left || dir == Collision.Direction.Right) {
                    PushOff(playerActor, p, gameTime, c, dir);
                }
            }

            /// <summary>
            /// The stomper gets the point, a rumble for TimeToRumbleOnKill ms, the Kill flag and an
            /// upward bounce, and the victim dies with its Death flag set. Kill and Death are
            /// cleared again by Initalize.
            /// </summary>
            protected virtual void PerformStomp(PlayerActor playerStomper, PlayerActor playerStompee, GameTime gameTime) {
                SoundManager.PlaySound("Squish");
                playerStomper.BehaviorController.Add(new RumbleBehavior(Utils.TimeToRumbleOnKill, playerStomper.PlayerIndex));
                playerStomper.Score++;
                playerStompee.Die();
                playerStompee.Flags["Death"] = true;
                playerStomper.Flags["Kill"] = true;
                BounceUp(playerStomper);
            }

            private void BounceUp(PlayerActor playerActor) {
                // Horizontal speed is kept, and vertical speed is replaced outright by
                // CorpseBounceFactor, so the bounce height does not depend on the fall speed.
                playerActor.CurrentVelocity = new Vector2(playerActor.CurrentVelocity.X, Utils.CorpseBounceFactor);
            }

        

            protected void PushOff(PlayerActor playerActor, PlayerActor p, GameTime gameTime, Collision c, Collision.Direction dir) {
                // Only the collider is pushed. The other ranger is pushed when its own collision
                // is processed with the roles swapped.
                playerActor.BumpVector = Utils.BumpAdjust(c.GetBumpValue(dir), playerActor.BumpVector);
                Utils.SetDirectionFlag(playerActor.Flags, dir);
            }

            public void Initalize(IActor actor) {
                actor.Flags["Death"] = false;
                actor.Flags["Kill"] = false;
            }

            public void Act(IActor actor, GameTime gt){
                
            }

            public bool Active {get; set;}
        }

        /// <summary>
        /// Kills a player who falls farther than FireKillDistance without touching ground.
        /// </summary>
        public class FallTooFarBehavior : IBehavior {
        
            private float currentDistance;

            /// <summary>
            /// Active always reads true and ignores writes, so the loops that disable a victim's
            /// behaviors cannot switch this one off.
            /// </summary>
            public bool Active { 
                get {return true;}
                set {}
            }

            public void Act(IActor actor, GameTime gt){
                // Standing on anything resets the fall distance. The tick's movement is still
                // added afterwards, so a grounded tick starts the count at that tick's own Y
                // movement.
                if(actor.Flags["NoDown"])
                    currentDistance = 0;

                PlayerActor player = actor as PlayerActor;
                
                // Uses last tick's vertical velocity as a distance. Upward movement is negative
                // and lowers the total, so height gained on a jump is credited back.
                currentDistance += Utils.ToTickVelocity(player.PreviousVelocity, gt).Y;

                if(currentDistance > Utils.FireKillDistance){
                    currentDistance = 0;
                    player.Die();
                }
            }
        }
        
        /// <summary>
        /// Power-up version of ranger collision that replaces the normal RangerCollisionBehavior
        /// for 10000 ms. Side contact with a player who lacks the same power-up launches that
        /// player off screen.
        /// </summary>
        public class DeathTouchCollisionBehavior : RangerCollisionBehavior, IReplacementBehavior, IExpiringBehavior, IStatusBehavior {
            public DeathTouchCollisionBehavior() {
                Timeout = 10000;
            }

            Collision.Direction dir;

            /// <summary>
            /// The controller uses this type to know which existing behavior to swap out; Replaced
            /// holds it.
            /// </summary>
            public Type typeToReplace {
                get {return typeof(RangerCollisionBehavior);}
            }
            public IBehavior Replaced { get; set; }
            public int Timeout { get; set; }
            public void Activate() {
            }
            public void Deactivate() {
            }
            public void Extend() {
                Timeout = 10000;
            }

            /// <summary>
            /// Counts the power-up down. Declared with new, so it hides the base class Act, which
            /// does nothing.
            /// </summary>
            public new void Act(IActor actor, GameTime gt) {
                Timeout = Timeout - gt.ElapsedGameTime.Milliseconds;
            }

            protected override void ExecuteCollision(PlayerActor playerActor, PlayerActor p, GameTime gameTime, Collision c) {
                dir = c.GetDirection();
                // A stomp from above still works as usual, whether or not the victim has the
                // power-up.
                if(dir == Collision.Direction.Down) {
                    PerformStomp(playerActor, p, gameTime);
                }
                // Checks whether the other ranger holds this power-up too. If not, side contact
                // launches it; if so, contact falls back to pushing, and that push also runs after
                // a stomp.
                if(!Utils.containsType<IBehavior>(p.BehaviorController, typeof(DeathTouchCollisionBehavior))) {
                    if(dir == Collision.Direction.Left || dir == Collision.Direction.Right) {
                        KillYouTillYourDead(playerActor, p, gameTime);
                    }
                }
                else {
                    PushOff(playerActor, p, gameTime, c, dir);
                }
            }

            /// <summary>
            /// Scores a kill right away. The victim is not killed here; the behavior added to it
            /// flings it sideways and kills it when it leaves the screen.
            /// </summary>
            protected void KillYouTillYourDead(PlayerActor playerStomper, PlayerActor playerStompee, GameTime gameTime) {
                SoundManager.PlaySound("Squish");
                playerStomper.Score++;
                playerStomper.Flags["Kill"] = true;
                // Passes the stored collision direction, so the victim flies in the direction the
                // attacker was pushing.
                playerStompee.BehaviorController.Add(new WhatTheFlyingFuckBehavior(dir, playerStompee));
            }

        }

        /// <summary>
        /// Flings a victim horizontally until it passes a screen edge, then kills it.
        /// </summary>
        public class WhatTheFlyingFuckBehavior : IExpiringBehavior {
            private PlayerActor victim;
            private Collision.Direction dir;
            private float nullZone = Utils.NullZoneConstant;
            private float screenSize = Utils.ScreenSize.X;
            public WhatTheFlyingFuckBehavior(Collision.Direction dir, PlayerActor actor) {
                // Timeout starts at 1 and Act never counts it down, so the effect lasts until the
                // edge check sets it to 0.
                Timeout = 1;
                victim = actor;
                this.dir = dir;
            }

            public int Timeout { get; set; }

            public void Activate() {
                // Everything except RespawnBehavior is switched off so the victim cannot steer,
                // collide or fall while flying; the actor is also marked inactive.
                foreach(IBehavior behavior in victim.BehaviorController) {
                    if(behavior.GetType() != typeof(RespawnBehavior)) {
                        behavior.Active = false;
                    }
                }
                victim.Active = false;
            }

            public void Deactivate() {
                foreach(IBehavior behavior in victim.BehaviorController) {
                    // Re-enables every behavior, including ones that were off before this effect
                    // began, and zeroes both velocities so the respawned ranger does not inherit
                    // the fling speed.
                    behavior.Active = true;
                }
                victim.CurrentVelocity = new Vector2(0, 0);
                victim.PreviousVelocity = new Vector2(0, 0);
                victim.Active = true;
            }

            public bool Active {get; set; }

            public bool reachedScreenEdge(IMovingActor actor) {
                // The edge lies NullZoneConstant beyond the visible screen, the same margin screen
                // wrapping uses. A victim moving left is killed at X ≤ -nullZone and never wraps.
                if(actor.Position.X <= 0-nullZone  || actor.Position.X >= screenSize+nullZone)
                    return true;
                return false;
            }

            public void Act(IActor actor, GameTime gt){
                PlayerActor player = actor as PlayerActor;
                // Only Left and Right set a velocity; for Up or Down the victim keeps whatever
                // velocity it had.
                switch (dir){
                    case Collision.Direction.Left:
                        player.CurrentVelocity = new Vector2(-Utils.WhatTheFlyingFuckSpeedX, Utils.WhatTheFlyingFuckSpeedY);
                        break;
                    case Collision.Direction.Right:
                        player.CurrentVelocity = new Vector2(Utils.WhatTheFlyingFuckSpeedX, Utils.WhatTheFlyingFuckSpeedY);
                        break;
                }
                if(player != null && reachedScreenEdge(player)){
                    Timeout = 0;
                    player.Die();
                    player.Flags["Death"] = true;
                
                }
            }
        }

        /// <summary>
        /// Plays a burn animation for 1040 ms and kills the player at the end.
        /// </summary>
        public class BurninatingAllThePeoplesBehavior : IExpiringBehavior{
           PlayerActor pActor;
            
            public BurninatingAllThePeoplesBehavior(PlayerActor pActor){
                this.pActor = pActor;
                Timeout = 1040;
            }
            public int Timeout { get; set; }
            
            public void Activate() {
                foreach(IBehavior behavior in pActor.BehaviorController) {
                    // The animation behavior is left running so the burn animation keeps advancing
                    // while the player is frozen.
                    if(behavior.GetType() != typeof(RespawnBehavior) && behavior.GetType() != typeof(PlayerAnimationBehavior)) {
                        behavior.Active = false;
                    }
                }
                pActor.CurrentAnimation = pActor.Animations[ "Burn" ];
                pActor.Active = false;
                SoundManager.PlaySound("OnFire");
                // The corpse uses a burn frame at once, and Deactivate later swaps it for the
                // squish frame.
                pActor.Corpse = new RangerCorpse(pActor.Animations["Burn"].CurrentFrame.Texture);

            }
            
            public void Deactivate() {
                // Death happens in Deactivate, when the timeout runs out, and all of the player's
                // behaviors are switched back on.
                pActor.Die();
                pActor.Corpse = new RangerCorpse(pActor.Animations["Squish"].CurrentFrame.Texture);
                pActor.Flags["Death"] = true;
                foreach(IBehavior behavior in pActor.BehaviorController){
                    behavior.Active = true;
                }
            }


            public void Act(IActor actor, GameTime gt){
                Timeout = Timeout - gt.ElapsedGameTime.Milliseconds;
            }
            public bool Active { get; set;}
        }

        /// <summary>
        /// Adds gravity to last tick's vertical velocity, capped at the terminal velocity for this
        /// tick's length.
        /// </summary>
        public class GravityBehavior : IMovementBehavior {

            public void Act(IActor actor, GameTime gt){

            }

            public bool Active { get; set; }

            public void Adjust(IMovingActor actor, GameTime gt) {
                Vector2 gravVector = new Vector2(0, actor.PreviousVelocity.Y);
                // Gravity is in units per second and is scaled to the tick: with Gravity 900 and a
                // 16 ms tick, 14.4 is added.
                gravVector.Y += ((Utils.Gravity * gt.ElapsedGameTime.Milliseconds) / 1000);
                // The cap also scales with the tick, so a slower frame allows a larger per-tick
                // fall speed.
                if(gravVector.Y > (Utils.TerminalVelocity * gt.ElapsedGameTime.Milliseconds) / 1000)
                    gravVector.Y = (Utils.TerminalVelocity * gt.ElapsedGameTime.Milliseconds) / 1000;

                actor.CurrentVelocity += gravVector;
            }
        }

        /// <summary>
        /// Variable-height jump on the A button: pressing gives a fixed upward boost, and letting
        /// go early scales the upward speed down.
        /// </summary>
        public class JumpBehavior : IMovementBehavior {
            private float jumpForce;
            private PlayerIndex Index;
            private bool jumping;
            private float maxTime;
            private float elapsedTime;
            private bool pressed;

            public JumpBehavior(float time, PlayerIndex index) {
                maxTime = time;
                Index = index;
                jumping = false;
                // The boost is -2 × Gravity × time, negative because up is negative Y. For a 0.5 s
                // jump with Gravity 900 the boost is -900.
                jumpForce = (-2 * Utils.Gravity) * time;
                elapsedTime = 0;
                pressed = false;
            }

            public void Act(IActor actor, GameTime gt){
            }
            
            public bool Active { get; set; }

            public void Adjust(IMovingActor actor, GameTime gt) {

                GamePadState PadState = GamePad.GetState(Index);
                GamePadButtons gamePadButtons = PadState.Buttons;

                // pressed stays true until A is released, so holding A after landing does not
                // start a second jump.
                if(gamePadButtons.A.Equals(ButtonState.Released)) {
                    pressed = false;
                }

                if(jumping) {
                    if(elapsedTime < maxTime) {
                        // Counts up in seconds while the jump lasts, and stops the jump after
                        // maxTime.
                        elapsedTime += gt.ElapsedGameTime.Milliseconds / 1000f;
                    } else {
                        elapsedTime = maxTime;
                        jumping = false;
                        actor.Flags["Jumping"] = false;
                    }
                    if(GamePad.GetState(Index).Buttons.A.Equals(ButtonState.Released)) {
                        // Releasing A cuts vertical speed by the square root of the fraction of
                        // the jump used. Letting go at a quarter of maxTime gives sqrt(0.25) =
                        // 0.5, halving the current Y velocity.
                        actor.CurrentVelocity = new Vector2(actor.CurrentVelocity.X, (float)Math.Sqrt((elapsedTime / maxTime))*actor.CurrentVelocity.Y);
                        jumping = false;
                        actor.Flags["Jumping"] = false;
                    }
                } else if(GamePad.GetState(Index).Buttons.A.Equals(ButtonState.Pressed) && !pressed) {
                    pressed = true;
                    // A jump can start from ground contact, from an elevator, or while the OnRoof
                    // flag is set.
                    if(actor.Flags["NoDown"] || actor.Flags["OnElevator"] || actor.Flags["OnRoof"]) {
                        jumping = true;
                        actor.Flags["Jumping"] = true;
                        elapsedTime = 0;
                        actor.CurrentVelocity += new Vector2(0, jumpForce);
                    }
                }
                //MAKE HIM FALL ANIM WHEN FALLING
                if(actor.CurrentVelocity.Y > (new Vector2(0, Utils.TerminalVelocity).ToTickVelocity(gt).Y/ 2) && actor is PlayerActor) {
                    ((PlayerActor)actor).CurrentAnimation = ((PlayerActor)actor).Animations["Fall"];
                }
            }
        }

        /// <summary>
        /// Moves an actor that leaves the screen by more than nullZone to the opposite edge.
        /// </summary>
        public class ScreenWrapBehavior : IMovementBehavior {
            private float nullZone;
            private Vector2 screenSize;

            public ScreenWrapBehavior(float nullZone) {
                this.nullZone = nullZone;
                screenSize = Utils.ScreenSize;
            }

            public void Act(IActor actor, GameTime gt){

            }
            
            public bool Active { get; set; }

            public void Adjust(IMovingActor actor, GameTime gt) {
                if(actor.Position.X <= 0 - this.nullZone) {
                    // The new position is one unit inside the far threshold, so the check on the
                    // other side does not send the actor straight back. With width 800 and
                    // nullZone 20, X = -20 becomes 819.
                    actor.Position = new Vector2(this.screenSize.X + nullZone - 1, actor.Position.Y);
                }
                if(actor.Position.X >= this.screenSize.X + this.nullZone) {
                    actor.Position = new Vector2(0 - nullZone + 1, actor.Position.Y);
                }
                if(actor.Position.Y >= this.screenSize.Y + this.nullZone) {
                    actor.Position = new Vector2(actor.Position.X, 0 - nullZone + 1);
                }
                if(actor.Position.Y <= 0 - this.nullZone) {
                    actor.Position = new Vector2(actor.Position.X, (this.screenSize.Y + nullZone) - 1);
                }
            }
        }

        /// <summary>
        /// Runs a single behavior once for each actor in the list. The actor passed to Act is
        /// ignored.
        /// </summary>
        public class GroupBehaviorWrapper : IBehavior {
            private IBehavior behavior;
            private List<IActor> actors;

            public GroupBehaviorWrapper(IBehavior behavior, List<IActor> actors) {
                this.behavior = behavior;
                this.actors = actors;
            }

            public void Act(IActor actor, GameTime gt){
                foreach(IActor curActor in this.actors) {
                    this.behavior.Act(curActor, gt);
                }
            }
            
            public bool Active { get; set; }
        }

        /// <summary>
        /// Runs behaviors[i] on actors[i], so the behavior list must be at least as long as the
        /// actor list or indexing throws ArgumentOutOfRangeException. The actor passed to Act is
        /// ignored.
        /// </summary>
        public class GroupIndexedBehaviorWrapper : IBehavior {
            private List<IBehavior> behaviors;
            private List<IActor> actors;

            public GroupIndexedBehaviorWrapper(List<IBehavior> behaviors, List<IActor> actors) {
                this.behaviors = behaviors;
                this.actors = actors;
            }

            public void Act(IActor actor, GameTime gt){
                int currentIndex = 0;
                foreach(IActor curActor in this.actors) {
                    this.behaviors[currentIndex].Act(curActor, gt);
                    currentIndex++;
                }
            }
            
            public bool Active { get; set; }
        }

        /// <summary>
        /// Places a dead player at a random spot and brings it back only if nothing touched it
        /// there. Initalize picks the spot, Interact marks it invalid on any collision, and Act
        /// revives the player if it is still valid; the logic depends on that order within a tick.
        /// </summary>
        public class RespawnBehavior : ICollisionBehavior {
            private bool isValid;

            public void Interact(Collision collision, GameTime gameTime) {
                PlayerActor a = collision.Collider as PlayerActor;
                if(a != null) {
                    // Collisions only count while the player is waiting to respawn, and any touch
                    // marks the chosen spot as blocked.
                    if(!a.Flags["Respawn"]) { return; }
                    a.Active = false;
                    isValid = false;
                }
            }

            public void Initalize(IActor actor) {
                if(!actor.Flags["Respawn"]) { return; }
                PlayerActor player = actor as PlayerActor;
                player.Active = true;
                isValid = true;
                // A new random spot is tried on each Initalize, so a blocked spot is replaced on
                // the next attempt.
                player.Position = Utils.RandomReasonableLocation();
            }

            public void Act(IActor actor, GameTime gt){
                if(!actor.Flags["Respawn"]) { return; }
                if(isValid) {
                    PlayerActor player = actor as PlayerActor;
                    player.Active = true;
                    player.Visible = true;
                    player.Flags["Respawn"] = false;
                    player.size = Utils.RangerSize;
                    // Rebuilding the behaviors with false restores the normal behavior set for the
                    // player index; the Respawn flag is cleared first, so the revival runs only
                    // once.
                    player.InitBehaviors(player.PlayerIndex, false);
                    player.CurrentVelocity = Vector2.Zero;
                }
            }

            public bool Active {get; set; }
        }

        /// <summary>
        /// Picks the animation from the jump and ground flags, then advances the current animation
        /// by the tick time.
        /// </summary>
        public class PlayerAnimationBehavior : IBehavior {

            public void Act(IActor actor, GameTime gt){
                PlayerActor player = actor as PlayerActor;
                // Runs before the null check and reads player directly, so the actor must be a
                // PlayerActor.
                DealWithAnimationCollisions(player);
                if(player == null) { return; }
                player.CurrentAnimation.Advance(gt);
            }
            
            public bool Active { get; set; }

            private void DealWithAnimationCollisions(PlayerActor player) {
                // Leaves the burn animation alone so it plays out for its whole effect.
                if(player.CurrentAnimation == player.Animations["Burn"])
                    return;
                if(player.Flags["Jumping"]) {       // if jumping, use jump animation
                    player.CurrentAnimation = player.Animations["Jump"];
                } else if(!player.Flags["NoDown"]) {
                    player.CurrentAnimation = player.Animations["Stand"];
                }
            }
        }

        /// <summary>
        /// Counts the player's corpse display time down by the tick's milliseconds until it reaches
        /// zero or below.
        /// </summary>
        public class CorpseBehavior : IBehavior {

            public void Act(IActor actor, GameTime gt){
                PlayerActor player = actor as PlayerActor;
                if(player.Corpse.TimeActive > 0)
                    player.Corpse.TimeActive -= gt.ElapsedGameTime.Milliseconds;
            }
            
            public bool Active { get; set; }
        }
        /// <summary>
        /// Announces kill streaks since the last respawn, once on reaching 5 kills and once on
        /// reaching 10.
        /// </summary>
        public class KillingSpreeBehavior: IBehavior{
            private int noDieKills;
            private int previousKills;

            public KillingSpreeBehavior(){
                noDieKills = 0;
                previousKills = 0;
            }

            public void Act(IActor actor, GameTime gt){
                PlayerActor player = actor as PlayerActor;
                // A player waiting to respawn has its streak reset and nothing else is checked
                // that tick.
                if(player.Flags["Respawn"]){
                    noDieKills = 0;
                    return;
                }
                // Kill is set by a stomp, a launch or a fireball hit, and cleared by the ranger
                // collision behavior's Initalize, so each set Kill flag seen here adds one kill.
                if(player.Flags["Kill"]){
                    noDieKills++;
                    if(noDieKills == 10){
                        Announcer.Announce(Announcements.Massacre);
                    }

                    if(noDieKills == 5){
                        Announcer.Announce(Announcements.KillingSpree);
                    }
                }
            } 
        
            public bool Active { get; set; }
    
        }

        /// <summary>
        /// Counts kills made between landings and announces a double and a triple kill.
        /// </summary>
        public class XKillBehavior: IBehavior{
            private int noKills;

            public void Act(IActor actor, GameTime gt){
                PlayerActor me = actor as PlayerActor;
                if(me.Flags["Kill"]){
                    noKills++;
                    if(noKills == 2){
                        Announcer.Announce(Announcements.Doublekill);
                    }
                    if(noKills == 3){
                        Announcer.Announce(Announcements.Triplekill);
                    }
                }

                // Resets after counting, so a kill on the tick the player lands still counts
                // toward the current run.
                if(me.Flags["NoDown"]){
                    noKills = 0;
                }
            }
            
            public bool Active { get; set; }

        }

        /// <summary>
        /// Power-up that makes the player grow over its first second while stunned, then leaves it
        /// large until the 10 s run out.
        /// </summary>
        public class GetBigAssBehavior : IExpiringBehavior, IStatusBehavior {
            public PlayerActor player;
            private int timeout;
            private int maxsize;
            private int growtime = 9000;

            public GetBigAssBehavior() {
                Timeout = 10000;
            }

            public void Act(IActor actor, GameTime gt){
                player = actor as PlayerActor;
                Timeout -= gt.ElapsedGameTime.Milliseconds;
                // While Timeout is above growtime, scale goes from 1 toward 2. At Timeout 9500,
                // growth = 500 / 1000 = 0.5 and the size factor is 1.5; once Timeout drops to 9000
                // or below, growth stops and the stun lifts.
                if(Timeout > growtime) {
                    float growth = (10000 - Timeout) / 1000f;
                    player.AdjustSize(1f + growth);
                    player.Flags["Stunned"] = true;
                }
                else {
                    player.Flags["Stunned"] = false;
                }
            }

            public bool Active { get; set; }

            public int Timeout {
                get { return timeout; }
                set { timeout = value; }
            }

            public void Activate() {
            }

            public void Deactivate() {
                // Restores normal size. player is set by Act, so this relies on Act having run at
                // least once.
                player.AdjustSize(1f);
            }

            public void Extend() {
                // After Extend, growtime is above any Timeout value, so no more growing or stun
                // happens and the current size stays for the next 10000 ms.
                growtime = 10001;
                Timeout = 10000;
            }
        }

        /// <summary>
        /// Handles a player picking up a powerup: the powerup is marked for removal, its received
        /// event fires and each of its behaviors is given to the player.
        /// </summary>
        public class PowerupCollisionBehavior : ICollisionBehavior {

            public void Interact(Collision collision, GameTime gameTime) {
                PlayerActor p = collision.Collidee as PlayerActor;
                Powerup o = collision.Collider as Powerup;
                // Only a Powerup collider with a PlayerActor collidee counts; the reverse pairing
                // is ignored.
                if(p != null && o != null) {
                    o.ShouldBeRemoved = true;
                    // Fired before the behaviors are handed out; SpawnBehavior listens to this
                    // event to lower its count of active powerups.
                    o.FirePowerupReceived();
                        // The same behavior instances go to the player, so each powerup's effects
                        // can only be given once.
                        foreach(IBehavior b in o.behaviorsToGive) {
                            p.BehaviorController.Add(b);
                        }
                }
            }

            public void Initalize(IActor actor) {
            }

            public void Act(IActor actor, GameTime gt){
                
            }

            public bool Active { get; set; }
        }

        /// <summary>
        /// Spawns one powerup at a time: after none has been on the field for 5000 ms, it places a
        /// random one where nothing else overlaps it.
        /// </summary>
        public class SpawnBehavior : ISpawningBehavior {
            private int activepowerups;
            private int timer;

            public SpawnBehavior() {
                activepowerups = 0;
                timer = 5000;
            }

            public void Act(IActor actor, GameTime gt){
            }

            public void Spawn(IActor actor, GameTime gt, List<IWorldObject> spawns, List<ICollidable> worldCollidables) {
                // With a powerup still on the field, the timer is frozen until that powerup is
                // collected.
                if(activepowerups <= 0) {
                    timer -= gt.ElapsedGameTime.Milliseconds;
                    if(timer <= 0) {
                        Powerup p = MakePowerup();
                        bool spotIsFree = true;
                        foreach(ICollidable c in worldCollidables) {
                            Collision n = new Collision(p, c);
                            if(n.IsCollided()) {
                                // When a spot overlaps something, the timer stays expired, so a
                                // new spot is tried on every tick.
                                spotIsFree = false;
                                break;
                            }
                            
                        }
                        if(spotIsFree) {
                            spawns.Add(p);
                            activepowerups++;
                            // The 5000 ms wait only restarts after a successful placement.
                            timer = 5000;
                        }
                    }
                }
            }

            private Powerup MakePowerup() {
                Powerup p = SelectRandomPowerup();
                // Listens for pickup so the active count drops and the timer starts again.
                p.PowerupReceived += new Powerup.PowerupReceivedDelegate(powerup_PowerupReceived);
                return p;
            }

            private Powerup SelectRandomPowerup() {
                List<IBehavior> behaviorsToGive = new List<IBehavior>();
                Vector2 loc = Utils.RandomReasonableLocation();
                // Next(0, 3) returns 0, 1 or 2 with equal chance; the upper bound is excluded.
                switch(Utils.Rand.Next(0, 3)) {
                    case 0:
                        // Fast
                        behaviorsToGive.Add(new GetFastBehavior());
                        return new Powerup(behaviorsToGive,Utils.Powerup,loc);

                    case 1:
                        // Bigass
                        behaviorsToGive.Add(new GetBigAssBehavior());
                        // The size power-up comes with the side-contact killing collision
                        // behavior, both lasting 10000 ms.
                        behaviorsToGive.Add(new DeathTouchCollisionBehavior());
                        return new Powerup(behaviorsToGive,Utils.Powerup,loc);

                    case 2:
                        // Fireballs
                        behaviorsToGive.Add(new FireballBlasts());
                        return new Powerup(behaviorsToGive, Utils.Powerup,loc);
                    default:
                        throw new Exception("powerup unable to be selected");
                }
            }

            private void powerup_PowerupReceived(object sender) {
                activepowerups--;
            }

            public bool Active {get; set; }
        }

        /// <summary>
        /// Power-up that shoots a fireball in the facing direction about every half second for 5000
        /// ms.
        /// </summary>
        public class FireballBlasts : IExpiringBehavior, IStatusBehavior, ISpawningBehavior {
            private int FireballTime;

            public FireballBlasts() {
                Timeout = 5000;
                Active = true;
            }
            public void Extend() {
                Timeout = 5000;
            }

            public bool Active {get; set; }

            public void Act(IActor actor, GameTime gt){
                Timeout -= gt.ElapsedGameTime.Milliseconds;
            }

            public int Timeout {get; set;}

            public void Activate() {
                
            }
            public void Deactivate() {
                
            }

            public void Spawn(IActor actor, GameTime gt, List<IWorldObject> spawns, List<ICollidable> worldCollidables) {
                FireballTime += gt.ElapsedGameTime.Milliseconds;
                // Fires when more than 500 ms have built up. With 16 ms ticks that is the 32nd
                // tick, at 512 ms, and the leftover 12 ms is dropped when the count resets.
                if(FireballTime > 500) {
                    FireballTime = 0;
                    LaunchFireball(actor as PlayerActor, spawns);
                }
            }

            private void LaunchFireball(PlayerActor playerActor, List<IWorldObject> spawns) {
                // Facing is the flag written by LeftRightMoveBehavior, so the shot follows the
                // stick's last direction, not the direction of movement.
                spawns.Add(new Fireball(playerActor.Position, playerActor.Flags["Facing"] ? new Vector2(1.0f, 0) : new Vector2(-1.0f, 0),playerActor));
            }
            
            /// <summary>
            /// Projectile that flies straight for 1000 ms and sets fire to the first other ranger
            /// it touches.
            /// </summary>
            public class Fireball : ICollidable, IMovingActor, PlatformDataLibrary.IDrawable {
                private Vector2 position;

                private Vector2 size;

                private Vector2 direction;

                /// <summary>
                /// The shooter: it cannot be hit by its own fireball and gets credit for kills.
                /// </summary>
                public PlayerActor ImmuneRanger;

                private BehaviorController behaviorController;

                private Dictionary<string, bool> flags;

                private bool removeme = false;

                /// <summary>
                /// Lowered by FireballMovement each tick; the fireball is removed once it drops
                /// below zero.
                /// </summary>
                public int Timeout = 1000;

                public Fireball(Vector2 rangerPosition, Vector2 direction,PlayerActor ImmuneRanger) {
                    this.size = Utils.FireballSize;
                    this.direction = direction;
                    position = CalculateStartPosition(rangerPosition, this.size, direction);
                    this.ImmuneRanger = ImmuneRanger;
                    this.behaviorController = new BehaviorController();
                    this.behaviorController.Add(new FireballMovement(direction));
                    this.behaviorController.Add(new FireballCollision());
                }

                /// <summary>
                /// Spawns just past the ranger's leading edge at half its height, using RangerSize
                /// instead of the shooter's current size.
                /// </summary>
                private Vector2 CalculateStartPosition(Vector2 rangerPosition, Vector2 size, Vector2 direction) {
                    if(direction.X > 0) {
                        return new Vector2(rangerPosition.X + Utils.RangerSize.X, rangerPosition.Y + 0.5f * Utils.RangerSize.Y);
                    }
                    return new Vector2(rangerPosition.X - this.size.X, rangerPosition.Y + 0.5f * Utils.RangerSize.Y);
                }

                public BehaviorController BehaviorController {
                    get { return behaviorController; }
                }

                public Dictionary<string, bool> Flags {
                    get { return flags; }
                }

                public void CleanUp() {
                    
                }

                public void ResetRestrictions(GameTime gameTime) {
                    
                }

                public bool ShouldBeRemoved {
                    // Removal happens on timeout or after a hit, whichever comes first; the setter
                    // only affects the second.
                    get { return (this.Timeout < 0) || this.removeme; }
                    set { this.removeme = value; }
                }

                public bool Visible {
                    get { return true; }
                    set {  }
                }

                public void Draw(SpriteBatch sb) {
                    // Flipped horizontally when moving left, so the sprite art must face right.
                    sb.Draw(Utils.FireballSprite, position.ToRectangle(size), null, Color.White, 0, Vector2.Zero, (direction.X > 0) ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 0);
                }

                public bool Active {
                    get { return true; }
                    set { }
                }

                public CollisionRectangle CollisionRectangle {
                    get {
                        return new CollisionRectangle(position, size);
                    }
                }

                public void Bump(GameTime gameTime) {
                    
                }

                public Vector2 Position {
                    get { return this.position; }
                    set { this.position = value; }
                }

                public Vector2 CurrentVelocity { get; set; }

                public Vector2 PreviousVelocity { get; set; }

                public Vector2 BumpVector { get; set; }

                /// <summary>
                /// CurrentVelocity is already a per-tick distance from FireballMovement, so it is
                /// added directly without time scaling.
                /// </summary>
                public void Move(GameTime gameTime) {
                    position += this.CurrentVelocity;
                }
            }
        }

        /// <summary>
        /// Sets a fireball's velocity to a constant speed along its direction and runs its lifetime
        /// down.
        /// </summary>
        private class FireballMovement : IMovementBehavior {
            private Vector2 Direction;

            public FireballMovement(Vector2 direction) {
                this.Direction = direction;
            }

            public void Adjust(IMovingActor ma, GameTime gameTime) {
                // FireballSpeed is per second and is turned into a per-tick distance: speed 400
                // over 16 ms gives 6.4 units.
                ma.CurrentVelocity = Utils.FireballSpeed * gameTime.ElapsedGameTime.Milliseconds / (1000.0f) * this.Direction;
                // The actor is cast without a check, so this behavior must only be attached to
                // fireballs.
                FireballBlasts.Fireball fireball = ma as FireballBlasts.Fireball;
                fireball.Timeout -= (gameTime.ElapsedGameTime.Milliseconds);
            }

            public bool Active {get; set; }

            public void Act(IActor actor, GameTime gt){
                
            }
        }

        /// <summary>
        /// Burns any ranger other than the shooter on contact, credits the shooter and removes the
        /// fireball.
        /// </summary>
        private class FireballCollision : ICollisionBehavior {

            public void Interact(Collision collision, GameTime gameTime) {
                FireballBlasts.Fireball fireball = collision.Collider as FireballBlasts.Fireball;
                PlayerActor player = collision.Collidee as PlayerActor;
                if(player != null && fireball != null && !player.Equals(fireball.ImmuneRanger)) {
                    player.BehaviorController.Add(new BurninatingAllThePeoplesBehavior(player));
                    // Credit is given at the hit, although the victim only dies when its burn
                    // effect ends 1040 ms later.
                    fireball.ImmuneRanger.Score++;
                    fireball.ImmuneRanger.Flags["Kill"] = true;
                    fireball.ShouldBeRemoved = true;
                }
            }

            public void Initalize(IActor actor) {
                
            }

            public bool Active {get; set; }

            public void Act(IActor actor, GameTime gt){
                
            }
        }

        /// <summary>
        /// Vibrates a gamepad at 0.2 strength on both motors for the given number of milliseconds.
        /// </summary>
        public class RumbleBehavior : IExpiringBehavior {
            PlayerIndex player;
            public RumbleBehavior(int interval, PlayerIndex player){
            Timeout = interval;
            this.player = player;
            }
                public int Timeout{ get; set; }
                public void Activate() {
                    GamePad.SetVibration(player, .2f, .2f);    
                }
                public void Deactivate() {
                    GamePad.SetVibration(player, 0f,0f);
                }


                public bool Active { get; set; }

                public void Act(IActor actor, GameTime gt){
                    Timeout = Timeout - gt.ElapsedGameTime.Milliseconds;
                }
            }

        /// <summary>
        /// Stuns a player that stays entirely off the left or right side of the visible screen for
        /// outOfScreenTimeLimit ms.
        /// </summary>
        public class OffScreenStunBehavior : IMovementBehavior {
            private int timeout;

            public OffScreenStunBehavior() {
                this.timeout = 0;
            }
            

            public void Adjust(IMovingActor ma, GameTime gameTime) {
                PlayerActor player = ma as PlayerActor;
                if(player != null) {
                    // Only complete horizontal exits count: the right edge must be at or left of
                    // the screen's left, or the left edge at or right of its right.
                    if((player.CollisionRectangle.Right <= Utils.FullScreen.Left) || (player.CollisionRectangle.Left >= Utils.FullScreen.Right))
                        this.timeout += gameTime.ElapsedGameTime.Milliseconds;
                    else
                        this.timeout = 0;
                    if(this.timeout >= Utils.outOfScreenTimeLimit) {
                        // The timer is not reset after adding the stun, so the add runs again on
                        // each later tick while the limit is still reached.
                        player.BehaviorController.Add(new StunnedLikeABitchBehavior(player));
                    }
                }
            }

            public bool Active {get; set; }

            public void Act(IActor actor, GameTime gt){
                //empty on purpose
            }
        }

        /// <summary>
        /// Stun that enlarges the player, takes away jump and run control, and pushes the player
        /// back onto the screen.
        /// </summary>
        public class StunnedLikeABitchBehavior : IExpiringBehavior, IStatusBehavior {
            private PlayerActor victim;
            public StunnedLikeABitchBehavior(PlayerActor victim) {
                this.Timeout = Utils.StunnedLikeABitchTime;
                this.victim = victim;
            }

            public int Timeout { get; set; }

            public void Activate() {
                this.victim.AddToSize(Utils.StunAdditionSize);
                foreach(IBehavior behavior in victim.BehaviorController) {
                    // Uses exact type comparison, so subclasses such as GetFastBehavior are not
                    // disabled.
                    if(behavior.GetType() == typeof(JumpBehavior) || behavior.GetType() == typeof(LeftRightMoveBehavior)) {
                        behavior.Active = false;
                    }
                }
            }

            public void Deactivate() {
                // Undoes the growth by adding the negated amount, so it expects that no other
                // effect changed the size in between.
                this.victim.AddToSize(Vector2.Negate(Utils.StunAdditionSize));
                foreach(IBehavior behavior in victim.BehaviorController) {
                    if(behavior.GetType() == typeof(JumpBehavior) || behavior.GetType() == typeof(LeftRightMoveBehavior)) {
                        behavior.Active = true;
                    }
                }
            }

            public bool Active {get; set; }

            public void Act(IActor actor, GameTime gt){
                this.Timeout = this.Timeout - gt.ElapsedGameTime.Milliseconds;
                PlayerActor player = actor as PlayerActor;
                if(player != null) {

                    player.CurrentAnimation = player.Animations["Stun"];

                    // While the player is at or past an edge, it is pushed back inward and the
                    // timer is reset, so the stun time only counts down once the player is back on
                    // screen.
                    if(player.Position.X <= Utils.FullScreen.Left) {
                        player.CurrentVelocity = new Vector2(Utils.StunnedLikeABitchSpeedX, Utils.StunnedLikeABitchSpeedY);
                        this.Timeout = Utils.StunnedLikeABitchTime;
                    } else if(player.Position.X >= Utils.FullScreen.Right) {
                        player.CurrentVelocity = new Vector2(-Utils.StunnedLikeABitchSpeedX, Utils.StunnedLikeABitchSpeedY);
                        this.Timeout = Utils.StunnedLikeABitchTime;
                    } else if(!player.Flags["NoDown"] || !(player.CurrentVelocity.Y > 0)) {
                        player.CurrentVelocity = new Vector2(player.PreviousVelocity.X, player.CurrentVelocity.Y);
                    }
                }
            }
            
            public void Extend() {
            }
        }

        /// <summary>
        /// Freezes a dead actor in place each tick and marks it as supported so gravity and fall
        /// tracking treat it as grounded.
        /// </summary>
        public class DeadBehavior : IMovementBehavior {
            public void Adjust(IMovingActor ma, GameTime gameTime) {
                ma.CurrentVelocity = Vector2.Zero;
                ma.PreviousVelocity = Vector2.Zero;
                ma.Flags["NoDown"] = true;
            }

            public bool Active {get; set; }

            public void Act(IActor actor, GameTime gt){
                
            }
        }

        /// <summary>
        /// Moves an elevator back and forth between its bounds by flipping the sign of each
        /// velocity part when the position goes past a limit.
        /// </summary>
        public class PlatformMoveBehavior : IMovementBehavior {
            private Vector2 distanceMoved;
            public PlatformMoveBehavior() {
                this.distanceMoved = Vector2.Zero;
            }

            public void Adjust(IMovingActor ma, GameTime gameTime) {
                ElevatorPlatform platform = ma as ElevatorPlatform;
                if(platform != null) {
                    // Horizontally, MaximumPosition is the right limit and MinimumPostition the
                    // left.
                    if(platform.Position.X > platform.MaximumPosition.X) {
                        platform.CurrentVelocity = new Vector2(-1.0f*platform.Speed.X, platform.CurrentVelocity.Y);
                    }
                    if(platform.Position.X < platform.MinimumPostition.X) {
                        platform.CurrentVelocity = new Vector2(platform.Speed.X, platform.CurrentVelocity.Y);
                    }
                    // Vertically the bounds are the other way round in screen coordinates: above
                    // MaximumPosition.Y it moves down at +Speed.Y, and below MinimumPostition.Y it
                    // moves up at -Speed.Y.
                    if(platform.Position.Y < platform.MaximumPosition.Y) {
                        platform.CurrentVelocity = new Vector2(platform.CurrentVelocity.X, platform.Speed.Y);
                    }
                    if(platform.Position.Y > platform.MinimumPostition.Y) {
                        platform.CurrentVelocity = new Vector2(platform.CurrentVelocity.X, -1.0f*platform.Speed.Y);
                    }
                }
            }

            public bool Active {get; set; }

            public void Act(IActor actor, GameTime gt){
                
            }
        }

        /// <summary>
        /// Kills a ranger pinned between floor and ceiling and pushed vertically by more than 15%
        /// of its height.
        /// </summary>
        public class DieIfCrushedBehavior : IBehavior {

            public DieIfCrushedBehavior() {
                Active = true;
            }
            public bool Active {
                get;
                set;
            }

            public void Act(IActor actor, GameTime gt) {
                PlayerActor player = actor as PlayerActor;
                if(player != null) {
                    // With a ranger height of 40, a vertical bump larger than 6 while both NoDown
                    // and NoUp are set kills the player.
                    if(player.Flags["NoDown"] && player.Flags["NoUp"] && Math.Abs(player.BumpVector.Y) > Utils.RangerSize.Y*.15) {
                        player.Die();
                    }
                }
            }
        }
        
        /// <summary>
        /// Speed power-up that replaces the normal run behavior with double acceleration for 10000
        /// ms and sheds speed-line particles.
        /// </summary>
        public class GetFastBehavior : LeftRightMoveBehavior, IReplacementBehavior, IExpiringBehavior, IStatusBehavior, ISpawningBehavior {
            private int timesince;
            public GetFastBehavior()
                : base(Utils.RangerTerminalHorizontalSpeed, Utils.RangerHorizontalAccel*2) {
                    Timeout = 10000; //10 sec
            }
            public int Timeout {get; set; }
            public void Activate() {
                
            }
            public void Deactivate() {
       
            }

            public bool Active {get; set; }
            
            public void Act(IActor actor, GameTime gt){
                Timeout -= gt.ElapsedGameTime.Milliseconds;
            }

            public Type typeToReplace {
                get {return typeof(LeftRightMoveBehavior);}
            }

            public IBehavior Replaced { get; set; }
            

            public void Extend() {
                Timeout = 10000;
            }

            public void Spawn(IActor actor, GameTime gt, List<IWorldObject> spawns, List<ICollidable> worldCollidables) {
                timesince += gt.ElapsedGameTime.Milliseconds;
                // Emits one particle after more than 100 ms have built up, starting from a random
                // X along the bottom of the ranger and set to travel up 1.3 times its height.
                if(timesince > 100) {
                    if(actor is PlayerActor) {
                        PlayerActor me = actor as PlayerActor;
                        spawns.Add(new FastParticle(new Vector2(me.CollisionRectangle.Left + Utils.Rand.Next((int)me.CollisionRectangle.Size.X), me.CollisionRectangle.Bottom), new Vector2(0, me.CollisionRectangle.Size.Y)*1.3f, me));
                        timesince = 0;
                    }
                }
            }

            /// <summary>
            /// Short speed line that rises from the ranger's feet and is removed once it passes its
            /// end point.
            /// </summary>
            public class FastParticle : PlatformDataLibrary.IDrawable, IMovingActor {
                Vector2 size;
                Vector2 endPoint;
                PlayerActor player;
                public FastParticle(Vector2 startPos, Vector2 distance, PlayerActor player) {
                    this.player = player;
                    // endPoint lies distance above the start because Y grows downward.
                    endPoint = startPos - distance;
                    this.size = new Vector2(2,10);
                    this.Position = startPos - size;
                    this.BehaviorController = new BehaviorController();
                }

                #region IDrawable Members

                public bool Visible {
                    get {return true; }
                    set { }
                }

                #endregion

                #region Drawable Members

                public void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch sb) {
                    sb.Draw(Utils.BlackBox, Position.ToRectangle(size), Color.CadetBlue);
                }

                #endregion
                public void Bump(Microsoft.Xna.Framework.GameTime gameTime) {
                }

                public Vector2 Position { get; set; }

                public Vector2 CurrentVelocity { get; set; }

                public Vector2 PreviousVelocity { get; set; }

                public Vector2 BumpVector { get; set; }

                public void Move(GameTime gameTime) {
                    // Rises at 200 units per second while also taking the player's own per-tick
                    // movement, so it stays attached to a moving ranger.
                    Position += (gameTime.ElapsedGameTime.Milliseconds/1000f) * Vector2.UnitY * -200 + player.CurrentVelocity.ToTickVelocity(gameTime); 
                    // Moving the end point by the same player motion keeps the rise length fixed:
                    // a 40-unit ranger gives a 52-unit rise, about 0.26 s at 200 units per second.
                    endPoint += player.CurrentVelocity.ToTickVelocity(gameTime); 
                }

                public BehaviorController BehaviorController { get; private set; }

                public Dictionary<string, bool> Flags {get; private set;}

                public void CleanUp() {
                }

                public void ResetRestrictions(GameTime gameTime) {
                }

                public bool ShouldBeRemoved {
                    // Removed once it has climbed above its end point.
                    get { return (Position.Y < endPoint.Y); }
                    set { }
                }
            }


        }
    }
}
