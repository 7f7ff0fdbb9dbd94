/*
 * Hosts one live Game1 on a background thread, driven by tests through two virtual pads. The test
 * thread hands a step to Run and blocks on stepDone. The game calls Update every frame, counts the
 * frame, records newly active audio cues, then runs the step and signals when it returns true or
 * throws. Do, Get, Until and Frames build on Run, and Press, Hold, Tilt and ToTitle build on
 * those. Parallel tests are disabled, so only one test at a time drives the shared game.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using PlatformDataLibrary;
using RangerWars.GamePadStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RangerWars.Tests
{
    /// <summary>
    /// One real Game1, started as Program starts it, on its own thread with two virtual pads
    /// plugged in. Tests hand it steps that run on the game's thread, one frame at a time, after
    /// the current mode's Update.
    /// </summary>
    public class RunningGame : GameComponent
    {
        public readonly VirtualGamePad[] Pads = new VirtualGamePad[2];
        /// <summary>
        /// Names of audio cues in the order they were first seen active, each cue object recorded
        /// once.
        /// </summary>
        public readonly List<string> Cues = new List<string>();
        public int Frame;
        public bool RunReturned;

        /// <summary>
        /// Set by the test thread and read by the game thread; null means no step is pending.
        /// </summary>
        private Func<bool> step;
        private Exception failure;
        private readonly ManualResetEventSlim stepDone = new ManualResetEventSlim();
        private readonly HashSet<Cue> seenCues = new HashSet<Cue>();

        /// <summary>
        /// The base gets no game. The component joins the game's Components only once the game
        /// exists on its own thread.
        /// </summary>
        public RunningGame() : base(null)
        {
            var started = new ManualResetEventSlim();
            var thread = new Thread(() =>
            {
                try
                {
                    using (var game = new Game1())
                    {
                        Game1 = game;
                        for (int i = 0; i < Pads.Length; i++)
                            Pads[i] = new VirtualGamePad("Test pad " + (i + 1));
                        game.Components.Add(this);
                        // started is set before Run so the constructor can continue while the game
                        // loops.
                        started.Set();
                        game.Run();
                    }
                    RunReturned = true;
                }
                catch (Exception e)
                {
                    failure = e;
                }
                // Setting started again covers a throw before the first Set, so the constructor
                // cannot hang. Setting stepDone wakes any waiting Run once the game ends or fails,
                // so it sees failure without waiting out its timeout.
                started.Set();
                stepDone.Set();
            });
            thread.IsBackground = true;
            thread.Start();
            started.Wait();
            // Allowing 600 frames gives a wall-clock limit of 600/20+30 = 60 seconds.
            Until(() => Mode != null, 600, "the game starts");
        }

        public Game1 Game1 { get; private set; }

        public Mode Mode
        {
            get { return (Mode)Field(Game1, "CurrentMode"); }
        }

        public override void Update(GameTime gameTime)
        {
            Frame++;
            // Reads SoundManager's private static engine and its ActiveCues list. The HashSet
            // stops a cue that stays active over many frames from being recorded more than once.
            var engine = (AudioEngine)typeof(SoundManager).GetField("engine", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            foreach (var cue in (List<Cue>)Field(engine, "ActiveCues"))
                if (seenCues.Add(cue))
                    Cues.Add(cue.Name);
            try
            {
                if (step != null && step())
                {
                    step = null;
                    stepDone.Set();
                }
            }
            catch (Exception e)
            {
                // A throwing step is dropped and the waiting test is woken; Run rethrows the
                // exception on the test thread.
                failure = e;
                step = null;
                stepDone.Set();
            }
        }

        /// <summary>
        /// Runs a step each frame until it returns true.
        /// </summary>
        private void Run(Func<bool> frameStep, double seconds)
        {
            // Reset happens before step is set, so a signal left from an earlier step cannot end
            // this wait early. Clearing step afterwards stops a timed-out step from running on
            // later frames.
            stepDone.Reset();
            step = frameStep;
            bool done = stepDone.Wait(TimeSpan.FromSeconds(seconds));
            step = null;
            if (failure != null)
            {
                var e = failure;
                failure = null;
                throw new Exception("The game failed", e);
            }
            Assert.True(done, "the game stopped running frames");
        }

        public void Do(Action action)
        {
            // The step returns true on its first run, so this takes one frame; 30 seconds is only
            // the wall-clock limit.
            Run(() => { action(); return true; }, 30);
        }

        public T Get<T>(Func<T> value)
        {
            T result = default(T);
            Run(() => { result = value(); return true; }, 30);
            return result;
        }

        /// <summary>
        /// Waits at most maxFrames frames for the condition, checked each frame.
        /// </summary>
        public void Until(Func<bool> condition, int maxFrames, string what)
        {
            int start = -1;
            bool met = false;
            Run(() =>
            {
                // start is taken from the first frame the step actually runs, so only frames spent
                // on this wait count. The time limit allows 20 frames per second plus 30 seconds,
                // e.g. 60 frames give 33 seconds.
                if (start < 0) start = Frame;
                met = condition();
                return met || Frame - start >= maxFrames;
            }, maxFrames / 20.0 + 30);
            Assert.True(met, "expected: " + what);
        }

        public void Frames(int count)
        {
            int start = -1;
            Run(() =>
            {
                if (start < 0) start = Frame;
                return Frame - start >= count;
            }, count / 20.0 + 30);
        }

        /// <summary>
        /// Presses and releases a button: menus act on the release.
        /// </summary>
        public void Press(int pad, Buttons button)
        {
            // Three frames after each change let Update see the pressed and released states in
            // separate frames.
            Do(() => Pads[pad].SetButton(button, true));
            Frames(3);
            Do(() => Pads[pad].SetButton(button, false));
            Frames(3);
        }

        public void Hold(int pad, Buttons button, bool down)
        {
            Do(() => Pads[pad].SetButton(button, down));
            Frames(3);
        }

        /// <summary>
        /// Pushes the left stick one way and lets it back to the centre.
        /// </summary>
        public void Tilt(int pad, Vector2 direction)
        {
            Do(() => Pads[pad].SetLeftStick(direction));
            Frames(3);
            Do(() => Pads[pad].SetLeftStick(Vector2.Zero));
            Frames(3);
        }

        /// <summary>
        /// Back to the title screen with the pads let go and the game a trial again.
        /// </summary>
        public void ToTitle()
        {
            Do(() =>
            {
                foreach (var pad in Pads)
                {
                    pad.SetLeftStick(Vector2.Zero);
                    foreach (Buttons b in new[] { Buttons.A, Buttons.B, Buttons.Start, Buttons.Back })
                        pad.SetButton(b, false);
                }
                Guide.IsTrialMode = true;
            });
            Frames(3);
            Until(() =>
            {
                // Each frame not yet on SplashMode asks the current mode to switch by setting
                // NewMode, until the switch happens or 60 frames pass.
                if (Mode is SplashMode) return true;
                Mode.NewMode = new SplashMode();
                return false;
            }, 60, "the title screen");
            Frames(3);
        }

        public static object Field(object owner, string name)
        {
            // GetField does not return private fields declared on base types, so each type up the
            // chain is searched in turn. Static fields are included, and owner is ignored for
            // them.
            for (var type = owner.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                if (field != null)
                    return field.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }
    }

    /// <summary>
    /// xUnit creates one RunningGame for the Game collection and shares it among its test classes.
    /// Tests therefore see the state earlier tests left, which ToTitle resets.
    /// </summary>
    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<RunningGame>
    {
    }
}
