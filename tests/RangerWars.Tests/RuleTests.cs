/*
 * Checks collision and behaviour-controller rules through their public results. The collision
 * tests build boxes with Box and assert the side hit, the bump that resolves the overlap, and
 * which pairs collide at all. The controller tests start each test from an empty static handler
 * list, then add, behave and clean up to trace when behaviours join, cover others, expire and
 * merge.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PlatformDataLibrary;
using PlatformDataLibrary.Interfaces;
using Xunit;

namespace RangerWars.Tests
{
    public class CollisionRuleTests
    {
        static Platform Box(float x, float y, float width, float height)
        {
            return new Platform(new Vector2(x, y), new Vector2(width, height));
        }

        /// <summary>
        /// Each row overlaps the static 200x50 box at (0,100) by 3 pixels on one side (5 for the Up
        /// row) and by more on every other side, and expects the bump to be that overlap less one.
        /// Reading positions as top-left corners, the first row spans y 70 to 103, 3 pixels past
        /// the top at 100, so the expected side is Down and the bump is (0,-2).
        /// </summary>
        [Theory]
        [InlineData(50, 70, Collision.Direction.Down, 0, -2)]
        [InlineData(50, 145, Collision.Direction.Up, 0, 4)]
        [InlineData(-17, 110, Collision.Direction.Right, -2, 0)]
        [InlineData(197, 110, Collision.Direction.Left, 2, 0)]
        public void TheSideWithTheSmallestGapIsHitAndTheBumpKeepsOnePixelOfContact(float x, float y, Collision.Direction side, float bumpX, float bumpY)
        {
            var collision = new Collision(Box(x, y, 20, 33), Box(0, 100, 200, 50));
            Assert.True(collision.IsCollided());
            Assert.Equal(side, collision.GetDirection());
            Assert.Equal(new Vector2(bumpX, bumpY), collision.GetBumpValue(side));
        }

        [Fact]
        public void EdgeContactItselfAndInactiveObjectsDoNotCollide()
        {
            var box = Box(0, 0, 10, 10);
            // The boxes meet at x 10 without overlapping, so touching edges alone must not count.
            Assert.False(new Collision(box, Box(10, 0, 10, 10)).IsCollided());
            Assert.False(new Collision(box, box).IsCollided());
            var powerup = new Powerup(new List<IBehavior>(), new Texture2D[4], new Vector2(5, 5));
            // The same powerup is expected to collide while Active and to stop colliding once
            // Active is cleared, with nothing else changed.
            Assert.True(new Collision(powerup, box).IsCollided());
            powerup.Active = false;
            Assert.False(new Collision(powerup, box).IsCollided());
        }

        [Fact]
        public void EqualGapsResolveLeftRightUpDownInThatOrder()
        {
            // Identical 10x10 boxes overlap by 10 on all four sides, so the four-way tie goes to
            // Left.
            Assert.Equal(Collision.Direction.Left, new Collision(Box(0, 0, 10, 10), Box(0, 0, 10, 10)).GetDirection());
            // Both horizontal gaps are 20 and both vertical gaps 10, so Up and Down tie as
            // smallest and Up wins.
            Assert.Equal(Collision.Direction.Up, new Collision(Box(0, 0, 30, 10), Box(10, 0, 10, 10)).GetDirection());
        }
    }

    public class BehaviorControllerRuleTests
    {
        static readonly GameTime Tick = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16));
        static readonly PowerupSpawner Actor = new PowerupSpawner();

        /// <summary>
        /// xUnit builds a new instance for every test, so the static Handlers list is reset before
        /// each one, and a test that needs a handler replaces it itself.
        /// </summary>
        public BehaviorControllerRuleTests()
        {
            // No handler: Behave then only merges what was queued.
            BehaviorController.Handlers = new List<IHandler>();
        }

        [Fact]
        public void AnAddedBehaviourJoinsOnlyAfterTheNextBehave()
        {
            var controller = new BehaviorController();
            var gravity = new Behavior.GravityBehavior();
            // Add marks the behaviour active at once but only queues it; it is expected to join
            // only when Behave merges the queue, leaving BehaviorsToAddToRanger empty.
            controller.Add(gravity);
            Assert.True(gravity.Active);
            Assert.DoesNotContain(gravity, controller);
            controller.Behave(Actor, Tick);
            Assert.Contains(gravity, controller);
            Assert.Empty(controller.BehaviorsToAddToRanger);
        }

        [Fact]
        public void AReplacementCoversTheReplacedBehaviourUntilItExpires()
        {
            var controller = new BehaviorController();
            var run = new Behavior.LeftRightMoveBehavior(250, 625);
            controller.Add(new Behavior.GravityBehavior());
            controller.Add(run);
            controller.Behave(Actor, Tick);
            var fast = new Behavior.GetFastBehavior();
            // After the merge, run sits at index 1. The speed behaviour is expected to take that
            // index, keep run as Replaced and deactivate it.
            controller.Add(fast);
            Assert.Equal(1, controller.IndexOf(fast));
            Assert.Same(run, fast.Replaced);
            Assert.False(run.Active);
            // CleanUp keeps the replacement while its Timeout is as constructed. At 0 it removes
            // it and run is active again.
            controller.CleanUp();
            Assert.Contains(fast, controller);
            fast.Timeout = 0;
            controller.CleanUp();
            Assert.DoesNotContain(fast, controller);
            Assert.True(run.Active);
        }

        /// <summary>
        /// Acts by putting a speed powerup into the controller that is behaving.
        /// </summary>
        class GivesSpeed : IBehavior
        {
            public readonly Behavior.GetFastBehavior Fast = new Behavior.GetFastBehavior();
            public BehaviorController To;
            public bool Active { get; set; }
            /// <summary>
            /// Adding from inside Act changes the controller while Behave is running its
            /// behaviours.
            /// </summary>
            public void Act(IActor actor, GameTime gt)
            {
                if (!To.Contains(Fast))
                    To.Add(Fast);
            }
        }

        [Fact]
        public void AReplacementAddedWhileBehavingOrWithNothingToCoverDoesNotBreakTheController()
        {
            // With a BasicHandler installed, Behave lets behaviours act, so giver can add Fast in
            // the middle of a round.
            BehaviorController.Handlers = new List<IHandler> { new BasicHandler() };
            var controller = new BehaviorController();
            var giver = new GivesSpeed { To = controller };
            var run = new Behavior.LeftRightMoveBehavior(250, 625);
            controller.Add(giver);
            controller.Add(run);
            controller.Behave(Actor, Tick);
            controller.Behave(Actor, Tick);
            Assert.Equal(1, controller.IndexOf(giver.Fast));
            Assert.Same(run, giver.Fast.Replaced);
            Assert.False(run.Active);

            // A replacement with nothing to cover keeps Replaced null, and removing it on expiry
            // must still leave the controller empty.
            var alone = new BehaviorController();
            var fast = new Behavior.GetFastBehavior();
            alone.Add(fast);
            Assert.Null(fast.Replaced);
            fast.Timeout = 0;
            alone.CleanUp();
            Assert.Empty(alone);
        }

        [Fact]
        public void AStatusOfATypeAlreadyThereExtendsItInsteadOfJoining()
        {
            var controller = new BehaviorController();
            var fire = new Behavior.FireballBlasts();
            controller.Add(fire);
            controller.Behave(Actor, Tick);
            // A second FireballBlasts is expected not to join but to bring the first one's Timeout
            // from 1000 to 5000.
            fire.Timeout = 1000;
            controller.Add(new Behavior.FireballBlasts());
            controller.Behave(Actor, Tick);
            Assert.Single(controller);
            Assert.Equal(5000, fire.Timeout);
        }
    }
}
