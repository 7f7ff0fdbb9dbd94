/*
 * Drives whole matches through the one shared running game, from the setup screen to the finished
 * screen, using the virtual pads and direct edits of the game state. StartMatch and InPlay bring a
 * match into play and return its world. Place, WaitInPlay and Stomp then stage scores or deaths.
 * Each test reads the game only through game.Get and changes it only through game.Do. Powerup
 * spawns are steered by swapping the shared Utils.Rand, which the powerup test restores when it
 * ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using PlatformDataLibrary;
using PlatformDataLibrary.Interfaces;
using RangerWars.GamePadStandIn;
using Xunit;
using static RangerWars.Tests.RunningGame;

namespace RangerWars.Tests
{
    public partial class GameTests
    {
        /// <summary>
        /// The Position.Y at which a player stands on the floor of the stage these tests start on;
        /// Stomp and the powerup test put victims at this height.
        /// </summary>
        const float FloorY = 518;

        /// <summary>
        /// From the title through the setup to a match in play, after its countdown.
        /// </summary>
        GameWorld StartMatch(bool trial, Action choose = null, int joining = 2)
        {
            // OpenSetup always passes through the title, so each call starts from fresh setup
            // choices; choose then runs while the setup screen is showing.
            OpenSetup(trial);
            if (choose != null)
                choose();
            // Pads 0 up to joining minus 1 each press A to join; with the default of 2, pads one
            // and two join.
            for (int pad = 0; pad < joining; pad++)
                game.Press(pad, Buttons.A);
            game.Press(0, Buttons.Start);
            // With one player joined, Start brings up the practice prompt, and pad one confirms it
            // by pressing and releasing A, as in the practice test below.
            if (joining == 1)
            {
                game.Hold(0, Buttons.A, true);
                game.Hold(0, Buttons.A, false);
            }
            return InPlay();
        }

        GameWorld InPlay()
        {
            // A GameMode alone is not enough, since the countdown is still running; waiting until
            // the world's music has been set is taken as play having begun.
            game.Until(() => game.Mode is GameMode && ((GameWorld)Field(game.Mode, "World")).backgroundMusic != null, 400, "a match in play");
            return game.Get(() => (GameWorld)Field(game.Mode, "World"));
        }

        List<PlayerActor> Players(GameWorld world)
        {
            // Copies the players into a list inside game.Get, so that the test does not enumerate
            // Actors while the game thread changes it.
            return game.Get(() => world.Actors.OfType<PlayerActor>().ToList());
        }

        void Place(PlayerActor player, float x, float y)
        {
            game.Do(() =>
            {
                player.Position = new Vector2(x, y);
                // Clearing PreviousVelocity stops momentum from before the move carrying into the
                // new spot.
                player.PreviousVelocity = Vector2.Zero;
            });
        }

        /// <summary>
        /// Waits until the player has respawned and can be touched again.
        /// </summary>
        void WaitInPlay(PlayerActor player)
        {
            // Both checks are needed: the player must not still be respawning, and it must be
            // active again.
            game.Until(() => !player.Flags["Respawn"] && player.Active, 300, player.Name + " in play");
        }

        /// <summary>
        /// The victim stands on the floor at the left edge and the stomper drops on it from above,
        /// or, already in the air, comes down on it.
        /// </summary>
        void Stomp(PlayerActor stomper, PlayerActor victim, bool dropStomper = true)
        {
            // The victim must be back in play first, or it could not be touched and the score
            // would not rise.
            WaitInPlay(victim);
            int score = game.Get(() => stomper.Score);
            Place(victim, 10, FloorY);
            if (dropStomper)
                Place(stomper, 10, FloorY - 80);
            // Success is judged only by the stomper's score rising within 120 frames; the victim's
            // lives are checked by the callers.
            game.Until(() => stomper.Score > score, 120, "a stomp");
        }

        [Fact]
        public void StockMatchStompsCostLivesAndTheLastWithLivesWins()
        {
            // A trial match keeps the defaults, Stock with 3 lives, so one stomp leaves the victim
            // 2 lives and three stomps end the match.
            var world = StartMatch(true);
            var players = Players(world);
            Assert.Equal(2, players.Count);
            PlayerActor one = players[0], two = players[1];
            game.Do(() => game.Cues.Clear());
            Stomp(one, two);
            Assert.Equal(1, game.Get(() => one.Score));
            Assert.Equal(2, game.Get(() => two.Stock));
            Assert.Contains("Squish", game.Cues);
            // After the respawn, the victim must be visible and overlap no platform.
            game.Until(() => !two.Flags["Respawn"], 300, "a respawn");
            Assert.True(game.Get(() => two.Visible && world.WorldCollidables.OfType<Platform>().All(p => !new Collision(two, p).IsCollided())));

            Stomp(one, two);
            Stomp(one, two);
            // The third stomp takes the victim's last life, so the finished screen should follow
            // within a few frames.
            game.Until(() => game.Mode is FinishedMode, 10, "the finished screen");
            var finished = game.Get(() => game.Mode);
            Assert.Same(one, game.Get(() => Field(finished, "winnar")));
            // The finished screen ranks players best first, so the stomper comes before its
            // victim.
            Assert.Equal(new[] { one, two }, game.Get(() => (List<PlayerActor>)Field(finished, "sortedPlayers")));
            game.Hold(0, Buttons.Start, true);
            game.Until(() => game.Mode is SplashMode, 10, "the title");
        }

        [Fact]
        public void TimedMatchCountsDownAndTheHighestScoreWins()
        {
            // Timed is one step right of Stock, and one step left of "2 Minutes" is "1 Minute"
            // (the setup test shows both), so this is a one-minute match.
            var world = StartMatch(false, () => { Choose(0, 1); Choose(1, -1); });
            var referee = game.Get(() => world.Referee);
            Assert.IsType<TimeReferee>(referee);
            // elapsedTime is in milliseconds, which is why the match end is checked against 60000.
            double Elapsed() { return game.Get(() => (double)Field(referee, "elapsedTime")); }
            double before = Elapsed();
            game.Frames(30);
            Assert.True(Elapsed() > before);
            var players = Players(world);
            Stomp(players[1], players[0]);
            // At 60 frames a second, 60 * 62 frames gives the one-minute match about two seconds
            // of slack.
            game.Until(() => game.Mode is FinishedMode, 60 * 62, "the end of the minute");
            Assert.True(Elapsed() >= 60000);
            var winner = game.Get(() => (PlayerActor)Field(game.Mode, "winnar"));
            Assert.True(winner.Score >= 1);
            Assert.Equal(players.Max(p => p.Score), winner.Score);
        }

        [Fact]
        public void DeathmatchIsWonByTheFirstToTheKillLimit()
        {
            var world = StartMatch(false, () =>
            {
                Choose(0, 2);
                // The third step right on the match kind was "10 Kills" in the setup test, so nine
                // steps left bring the limit down to 1 kill.
                Choose(1, -9);
                Assert.Equal("1 Kill", Choice(1));
            });
            var players = Players(world);
            Stomp(players[0], players[1]);
            game.Until(() => game.Mode is FinishedMode, 10, "the finished screen");
            Assert.Same(players[0], game.Get(() => Field(game.Mode, "winnar")));
        }

        [Fact]
        public void PracticeFromOneJoinedPlayerStartsAMatchWithFourPlayers()
        {
            OpenSetup(true);
            game.Press(0, Buttons.A);
            game.Press(0, Buttons.Start);
            // One joined player pressing Start raises the tutorial prompt instead of starting a
            // match; the first A press is held and then released to accept it.
            Assert.True(game.Get(() => ((ControllerSignInUI)Field(game.Mode, "controllerSignIn")).TutorialMode));
            game.Hold(0, Buttons.A, true);
            game.Hold(0, Buttons.A, false);
            Assert.Equal(4, Players(InPlay()).Count);
        }

        [Fact]
        public void PauseNamesThePadResumesTheMatchAndEndsItAsADraw()
        {
            StartMatch(true);
            var match = game.Get(() => game.Mode);
            // Start is held down rather than pressed, so the next Start must be a fresh press
            // after a release; otherwise the same hold would be read again.
            game.Hold(1, Buttons.Start, true);
            game.Until(() => game.Mode is PauseMode, 10, "the pause");
            var pause = game.Get(() => game.Mode);
            // The pause keeps the pad that paused it; pad index 1 is PlayerIndex.Two.
            Assert.Equal(PlayerIndex.Two, game.Get(() => Field(pause, "pi")));
            Assert.Equal("Controller 2 has paused the game.", game.Get(() => Field(Field(pause, "whoPausedCredit"), "creditContent")));
            game.Hold(1, Buttons.Start, false);
            game.Hold(1, Buttons.Start, true);
            game.Until(() => game.Mode == match, 10, "the same match again");
            game.Hold(1, Buttons.Start, false);

            // Unplugging a pad during play pauses the match on that pad's behalf.
            game.Do(() => game.Pads[1].Detach());
            game.Until(() => game.Mode is PauseMode, 10, "a pause when a pad disconnects");
            Assert.Equal(PlayerIndex.Two, game.Get(() => Field(game.Mode, "pi")));
            // A new virtual pad is attached in its place, and the frames after it let the game see
            // it before Start is pressed.
            game.Do(() => game.Pads[1] = new VirtualGamePad("Test pad 2"));
            game.Frames(5);
            game.Hold(1, Buttons.Start, true);
            game.Until(() => game.Mode == match, 10, "the match after the pad is back");
            game.Hold(1, Buttons.Start, false);

            game.Hold(1, Buttons.Start, true);
            game.Until(() => game.Mode is PauseMode, 10, "the pause again");
            game.Hold(1, Buttons.Start, false);
            // From the pause, A and B held together on the same pad end the match with no winner.
            game.Do(() => { game.Pads[1].SetButton(Buttons.A, true); game.Pads[1].SetButton(Buttons.B, true); });
            game.Until(() => game.Mode is FinishedMode, 10, "a draw");
            Assert.Null(game.Get(() => Field(game.Mode, "winnar")));
        }

        /// <summary>
        /// Chooses which powerup the spawner makes; every other roll stays random.
        /// </summary>
        class PowerupDice : Random
        {
            /// <summary>
            /// Returned for every roll between 0 inclusive and 3 exclusive, which this test takes
            /// to be the powerup kind: 0 speed, 1 big, 2 fireball.
            /// </summary>
            public int Kind;

            public override int Next(int minValue, int maxValue)
            {
                // Only that exact range is rigged; every other roll falls through to Random, so
                // the rest of the match stays random.
                return minValue == 0 && maxValue == 3 ? Kind : base.Next(minValue, maxValue);
            }
        }

        [Fact]
        public void PowerupsSpawnAndHandTheirBehavioursToWhoeverWalksIntoThem()
        {
            var dice = new PowerupDice();
            // Utils.Rand is shared by everything in the running game, so the finally block puts
            // back a fresh Random before other tests run.
            game.Do(() => Utils.Rand = dice);
            try
            {
                var world = StartMatch(true);
                int start = game.Get(() => game.Frame);
                var players = Players(world);
                PlayerActor one = players[0], two = players[1];

                int Now() { return game.Get(() => game.Frame); }
                // While a powerup spawns, the other player waits at the right edge, where it
                // cannot ride into the powerup and nobody falls from a respawn or off the conveyor
                // onto it. The collector then waits at the left edge, just as safe.
                Powerup Spawned(int since, int kind)
                {
                    WaitInPlay(two);
                    Place(two, 760, FloorY);
                    game.Until(() => world.Actors.OfType<Powerup>().Any(), 60 * 7, "a powerup");
                    // Frames are counted as 16 ms each, so a spawn after 320 frames is 5120 ms,
                    // inside the 4.5 to 5.8 second window.
                    Assert.InRange((Now() - since) * 16, 4500, 5800);
                    var powerup = game.Get(() => world.Actors.OfType<Powerup>().Single());
                    // Maps the first behaviour the powerup gives onto the same 0, 1, 2 numbering
                    // that PowerupDice returns.
                    Assert.Equal(kind, game.Get(() => powerup.behaviorsToGive[0] is Behavior.GetFastBehavior ? 0 : powerup.behaviorsToGive[0] is Behavior.GetBigAssBehavior ? 1 : 2));
                    // The powerup must be drawn and must not overlap any other collidable, which
                    // is why the other player was first moved away.
                    Assert.True(game.Get(() => world.WorldCollidables.Where(c => c != powerup).All(c => !new Collision(powerup, c).IsCollided())));
                    Assert.Contains(powerup, game.Get(() => world.WorldDrawables.ToList()));
                    return powerup;
                }
                int Collect(Powerup powerup, int nextKind)
                {
                    // Moving the collector onto the powerup's rectangle is enough to collect it
                    // within 10 frames.
                    game.Do(() => one.Position = powerup.CollisionRectangle.Position);
                    game.Until(() => !world.Actors.Contains(powerup), 10, "the powerup collected");
                    // The next kind is set only after this powerup is gone, so that the next
                    // spawn's roll returns it.
                    dice.Kind = nextKind;
                    Place(one, 10, FloorY);
                    return Now();
                }
                // Has matches subclasses through "is", while Plain below needs the exact type, so
                // a derived behaviour does not stand in for the base movement or collision
                // behaviour.
                bool Has<T>(PlayerActor p) { return game.Get(() => p.BehaviorController.Any(b => b is T)); }
                IBehavior Plain<T>(PlayerActor p) { return game.Get(() => p.BehaviorController.Single(b => b.GetType() == typeof(T))); }
                void WearsOff<T>(int since, int time)
                {
                    // The wait allows time / 16 + 60 frames; for 10000 ms that is 625 + 60 = 685
                    // frames, and the elapsed time must then lie between 9700 and 10500 ms.
                    game.Until(() => !one.BehaviorController.Any(b => b is T), time / 16 + 60, typeof(T).Name + " wearing off");
                    Assert.InRange((Now() - since) * 16, time - 300, time + 500);
                }

                dice.Kind = 0;
                var fast = Spawned(start, 0);
                int picked = Collect(fast, 1);
                Assert.True(Has<Behavior.GetFastBehavior>(one));
                // While the speed powerup is active, the plain left-right movement behaviour is
                // switched off.
                Assert.False(Plain<Behavior.LeftRightMoveBehavior>(one).Active);
                // Speed still builds up: the first tick of a full tilt is far below the top speed.
                float firstStep = 0;
                game.Do(() => game.Pads[0].SetLeftStick(Vector2.UnitX));
                // firstStep is assigned inside the condition, so it holds the first positive
                // horizontal velocity seen.
                game.Until(() => (firstStep = one.PreviousVelocity.X) > 0, 10, "a first step");
                game.Do(() => game.Pads[0].SetLeftStick(Vector2.Zero));
                // The first step must be at least 1 and at most a quarter of the top speed.
                Assert.InRange(firstStep, 1, Utils.RangerTerminalHorizontalSpeed / 4);
                game.Until(() => world.WorldDrawables.OfType<Behavior.GetFastBehavior.FastParticle>().Any(), 30, "a speed trail");
                var big = Spawned(picked, 1);
                WearsOff<Behavior.GetFastBehavior>(picked, 10000);
                Assert.True(Plain<Behavior.LeftRightMoveBehavior>(one).Active);

                picked = Collect(big, 2);
                Assert.True(Has<Behavior.GetBigAssBehavior>(one) && Has<Behavior.DeathTouchCollisionBehavior>(one));
                // After 70 frames of growth, the player must be more than 1.9 times the normal
                // width.
                game.Frames(70);
                Assert.True(game.Get(() => one.size.X) > 1.9f * Utils.RangerSize.X);
                int score = game.Get(() => one.Score);
                int lives = game.Get(() => two.Stock);
                WaitInPlay(two);
                game.Do(() =>
                {
                    // Puts one's bottom edge at FloorY + 33, and two's left side 8 pixels inside
                    // one's right edge, so they touch side on side and not from above.
                    one.Position = new Vector2(300, FloorY + 33 - one.size.Y);
                    two.Position = new Vector2(300 + one.size.X - 8, FloorY);
                });
                game.Until(() => one.Score > score, 30, "a deadly side touch");
                // The touch itself gives the score; the life is lost later, once the touched
                // player flies off and dies.
                game.Until(() => two.Stock < lives, 120, "the touched player flying off and dying");
                // Out of reach of a player respawning from above.
                Place(one, 10, 471 - Utils.RangerSize.Y * 2);
                var fire = Spawned(picked, 2);
                WearsOff<Behavior.GetBigAssBehavior>(picked, 10000);
                Assert.Equal(Utils.RangerSize, game.Get(() => one.size));
                // Once the big powerup wears off, the plain ranger collision is active again.
                Assert.True(Plain<Behavior.RangerCollisionBehavior>(one).Active);

                picked = Collect(fire, 0);
                Assert.True(Has<Behavior.FireballBlasts>(one));
                score = game.Get(() => one.Score);
                WaitInPlay(two);
                // One faces with Facing cleared, and two stands 200 pixels to its left at the same
                // height, in the fireball's path; the cues are cleared so that only the burn's cue
                // is checked.
                game.Do(() => { game.Cues.Clear(); one.Position = new Vector2(500, FloorY); one.Flags["Facing"] = false; two.Position = new Vector2(300, FloorY); });
                game.Until(() => world.WorldDrawables.OfType<Behavior.FireballBlasts.Fireball>().Any(), 40, "a fireball drawn");
                game.Until(() => one.Score > score, 120, "a fireball burning the other player");
                Assert.True(Has<Behavior.BurninatingAllThePeoplesBehavior>(two));
                Assert.Contains("OnFire", game.Cues);
                Place(one, 10, FloorY);
                WearsOff<Behavior.FireballBlasts>(picked, 5000);
            }
            finally
            {
                game.Do(() => Utils.Rand = new Random());
            }
        }

        [Fact]
        public void PlayersLandJumpThroughRideAndWrapOnTheTestStage()
        {
            var world = StartMatch(true);
            var (one, two) = (Players(world)[0], Players(world)[1]);
            // Two stands aside at x 100 while one drops from y 400 at x 180 to the floor.
            Place(two, 100, 438);
            Place(one, 180, 400);
            game.Until(() => one.PreviousVelocity.Y == 0 && Math.Abs(one.Position.Y - FloorY) < 1, 120, "landing on the floor");

            Place(one, 280, FloorY);
            game.Frames(3);
            // A is held for 30 frames for a full jump; landing on the jump-through platform shows
            // it lets a player through from below and holds it from above.
            game.Hold(0, Buttons.A, true);
            game.Frames(30);
            game.Hold(0, Buttons.A, false);
            // The feet, at Position.Y + 33, must come to rest at 491 on the jump-through platform.
            game.Until(() => one.PreviousVelocity.Y == 0 && Math.Abs(one.Position.Y + 33 - 491) < 1, 120, "standing on the jump-through platform");

            Place(one, 420, 480 - 32);
            float x = game.Get(() => one.Position.X);
            game.Frames(30);
            // Without any stick input, the player placed on the conveyor must move more than 20
            // pixels right in 30 frames.
            Assert.True(game.Get(() => one.Position.X) > x + 20, "carried by the conveyor");

            var elevator = game.Get(() => world.Actors.OfType<ElevatorPlatform>().Single());
            Assert.Contains(elevator, game.Get(() => world.WorldDrawables.ToList()));
            // Y grows downward, so Position.Y above 400 means the elevator is low, and a negative
            // Y velocity means it is rising.
            game.Until(() => elevator.CurrentVelocity.Y < 0 && elevator.Position.Y > 400, 400, "the elevator going up from low");
            // Puts the player 30 pixels in from the elevator's left edge, 32 pixels above its top.
            game.Do(() => { one.Position = elevator.Position + new Vector2(30, -32); one.PreviousVelocity = Vector2.Zero; });
            // The gap is the distance from the player's feet to the elevator's top; within -1 to
            // 4, the player is riding it.
            float Gap() { return game.Get(() => one.Position.Y + 33 - elevator.Position.Y); }
            for (int i = 0; i < 6; i++)
            {
                game.Frames(20);
                Assert.InRange(Gap(), -1f, 4f);
            }
            game.Until(() => elevator.CurrentVelocity.Y > 0, 200, "the elevator turning at its upper bound");
            // The elevator turns at about y 320 on the way up and at about y 480 on the way down,
            // as the next checks show.
            Assert.InRange(game.Get(() => elevator.Position.Y), 316, 324);
            float turn = game.Get(() => one.Position.Y);
            game.Frames(60);
            Assert.InRange(Gap(), -1f, 4f);
            Assert.True(game.Get(() => one.Position.Y) > turn + 20, "carried down");
            game.Until(() => elevator.CurrentVelocity.Y < 0, 200, "the elevator turning at its lower bound");
            Assert.InRange(game.Get(() => elevator.Position.Y), 476, 484);
            Assert.InRange(Gap(), -1f, 4f);

            Place(one, 10, FloorY);
            game.Do(() => game.Pads[0].SetLeftStick(Left));
            // The stick is held left; once past x -40, the player must reappear beyond x 700
            // within 30 frames, wrapping round the stage.
            game.Until(() => one.Position.X < -40, 120, "walking off the left edge");
            game.Until(() => one.Position.X > 700, 30, "coming in from the right edge");
            game.Do(() => game.Pads[0].SetLeftStick(Vector2.Zero));
        }

        [Fact]
        public void AnnouncerCallsMultipleKillsAndASpree()
        {
            // A single joined player gives a practice match of four players, so one player can
            // stomp three others in a row.
            var world = StartMatch(true, null, 1);
            var players = Players(world);
            Assert.Equal(4, players.Count);
            var one = players[0];
            game.Do(() => game.Cues.Clear());
            Stomp(one, players[1]);
            // After the first stomp the stomper stays over the left edge, so it comes down on each
            // next victim placed there without being moved.
            Stomp(one, players[2], false);
            Assert.Contains("Doublekill", game.Cues);
            Stomp(one, players[3], false);
            Assert.Contains("Triplekill", game.Cues);
            // Three kills in a row are not yet a spree; the spree cue is expected only after five.
            Assert.DoesNotContain("Killingspree", game.Cues);
            Stomp(one, players[1]);
            Stomp(one, players[2]);
            Assert.Contains("Killingspree", game.Cues);
        }

        [Fact]
        public void EachStageInTheSetupListStartsAMatch()
        {
            OpenSetup(false);
            // The values of the setup's stage map are the content names the stages are loaded
            // from.
            var stages = game.Get(() => ((Dictionary<string, string>)Field(game.Mode, "displayToNameMap")).Values.ToList());
            Assert.Equal(10, stages.Count);
            for (int i = 0; i < stages.Count; i++)
            {
                // Each StartMatch reopens setup from the title, so i steps right from the first
                // stage reach the stage at index i.
                var world = StartMatch(false, () => Choose(2, i));
                var stage = game.Get(() => game.Game1.Content.Load<Stage>(stages[i]));
                // ContentManager gives back the same instance for an asset name it has already
                // loaded, so the world must hold that very texture.
                Assert.Same(game.Get(() => game.Game1.Content.Load<Texture2D>(stage.BackgroundName)), world.Background);
                Assert.Equal(stage.BackgroundMusic, game.Get(() => world.backgroundMusic.Name));
                Assert.Empty(stage.Platforms.OfType<ElevatorPlatformData>());
                // Each platform of the loaded stage must be in the world's collidables as the same
                // instance.
                Assert.All(stage.Platforms, p => Assert.Contains(p, world.WorldCollidables));
                Assert.All(stage.Platforms.OfType<ElevatorPlatform>(), e => Assert.NotNull(e.Texture));
                Assert.NotEmpty(stage.Platforms);
                var foreground = game.Get(() =>
                {
                    var pixels = new Color[world.foreground.Width * world.foreground.Height];
                    world.foreground.GetData(pixels);
                    return pixels;
                });
                // The foreground texture is read back from the graphics device on the game thread,
                // and every pixel must be fully transparent.
                Assert.All(foreground, pixel => Assert.Equal(0, pixel.A));
            }
        }

        [Fact]
        public void EveryCueAScreenPlaysIsInTheBankItLoads()
        {
            OpenSetup(false);
            var stages = game.Get(() => ((Dictionary<string, string>)Field(game.Mode, "displayToNameMap")).Values.ToList());
            // The music names of all the stages go into the Game Mode bank below, since a match
            // plays them.
            var music = game.Get(() => stages.Select(s => game.Game1.Content.Load<Stage>(s).BackgroundMusic).ToList());
            var banks = new Dictionary<string, IEnumerable<string>>
            {
                ["Logo Mode"] = new[] { "beepboop" },
                ["Title Mode"] = new[] { "TitleMusic", "MenuSelect" },
                ["Menu Mode"] = new[] { "MenuMusic", "MenuChoose", "MenuBack" },
                ["Game Mode"] = new[] { "Empty Noise", "Startup", "Squish", "OnFire", "Killingspree", "Doublekill", "Triplekill" }.Concat(music),
                ["Finished Mode"] = new[] { "WinMusic", "Empty Noise", "Squish" },
            };
            game.Do(() =>
            {
                foreach (var bank in banks)
                {
                    // Each bank is loaded in turn, and its cues are looked up right after, before
                    // the next bank replaces it.
                    SoundManager.LoadSoundBank(bank.Key);
                    foreach (var cue in bank.Value)
                        Assert.Equal(cue, SoundManager.GetSound(cue).Name);
                }
            });
            // Loading the banks changes the sound state behind the setup screen, so the test ends
            // by returning to the title.
            game.ToTitle();
        }
    }
}
