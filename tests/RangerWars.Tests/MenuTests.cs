/*
 * Drives the logo, the title menu, the credits, the purchase prompt and the match setup through
 * the same running game and virtual pads. Each test first goes to the title with game.ToTitle or
 * OpenSetup, then presses, holds or tilts pads. It reads private fields of the current mode, such
 * as _currNodeIndex, to see what the menus hold. Choose and OpenSetup are shared with the match
 * tests. ExitLast orders the test that quits the program after all the others, since every test
 * runs in that single game.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;
using static RangerWars.Tests.RunningGame;

namespace RangerWars.Tests
{
    /// <summary>
    /// The game's features, each driven through the one running Game1 with the virtual pads.
    /// </summary>
    [Collection("Game")]
    [TestCaseOrderer("RangerWars.Tests.ExitLast", "RangerWars.Tests")]
    public partial class GameTests
    {
        /// <summary>
        /// Up has a positive Y because the virtual pad reads the stick with Y pointing up.
        /// </summary>
        static readonly Vector2 Up = new Vector2(0, 1), Down = new Vector2(0, -1), Left = new Vector2(-1, 0), Right = new Vector2(1, 0);
        /// <summary>
        /// The one RunningGame shared by every test in the "Game" collection.
        /// </summary>
        readonly RunningGame game;

        public GameTests(RunningGame game)
        {
            this.game = game;
        }

        int TitleIndex
        {
            // The index of the highlighted item; the title and the setup screen both keep it in
            // _currNodeIndex.
            get { return game.Get(() => (int)Field(game.Mode, "_currNodeIndex")); }
        }

        void OpenTitleItem(int index)
        {
            // Only tilts down, which works for any target because moving down from the last item
            // wraps to the first.
            while (TitleIndex != index)
                game.Tilt(0, Down);
            game.Press(0, Buttons.A);
        }

        [Fact]
        public void LogoPlaysItsCueFadesAndHandsOverToTheTitle()
        {
            game.ToTitle();
            game.Do(() => { game.Cues.Clear(); game.Mode.NewMode = new LogoMode(); });
            game.Until(() => game.Mode is LogoMode, 10, "the logo");
            var logo = game.Get(() => game.Mode);
            float Opacity() { return game.Get(() => (float)Field(logo, "opacity")); }
            game.Until(() => (int)Field(logo, "elapsedTime") >= 500, 100, "half a second");
            // At 500 ms the logo is halfway in, so its opacity is about 0.5.
            Assert.InRange(Opacity(), 0.4f, 0.6f);
            Assert.Contains("beepboop", game.Cues);
            game.Until(() => (int)Field(logo, "elapsedTime") >= 3000, 200, "three seconds");
            Assert.True(Opacity() >= 1f);
            game.Until(() => (int)Field(logo, "elapsedTime") >= 5800, 200, "fading out");
            Assert.InRange(Opacity(), 0f, 0.3f);
            game.Until(() => game.Mode is SplashMode, 100, "the title after the logo");
            // Going by these checks, the logo stays about 6.5 seconds from start to title.
            Assert.InRange(game.Get(() => (int)Field(logo, "elapsedTime")), 6500, 6600);

            game.Do(() => game.Mode.NewMode = new LogoMode());
            game.Until(() => game.Mode is LogoMode, 10, "the logo again");
            logo = game.Get(() => game.Mode);
            game.Frames(10);
            // A press of Start skips the logo to the title at once, within the first 500 ms.
            game.Press(0, Buttons.Start);
            Assert.IsType<SplashMode>(game.Get(() => game.Mode));
            Assert.InRange(game.Get(() => (int)Field(logo, "elapsedTime")), 1, 500);
        }

        [Fact]
        public void TitleStickMovesTheHighlightAndAOpensTheItem()
        {
            game.ToTitle();
            // The title opens on index 4; tilting down wraps to 0, and pad two tilting up wraps
            // back to 4.
            Assert.Equal(4, TitleIndex);
            game.Tilt(0, Down);
            Assert.Equal(0, TitleIndex);
            game.Tilt(1, Up);
            Assert.Equal(4, TitleIndex);
            game.Tilt(0, Down);
            // Two more downs from 4 go to 0 and then 1; A on item 1 shows the controls, and B
            // closes them, even from pad two.
            game.Tilt(0, Down);
            game.Press(0, Buttons.A);
            Assert.True(game.Get(() => (bool)Field(game.Mode, "displayControls")));
            game.Press(1, Buttons.B);
            Assert.False(game.Get(() => (bool)Field(game.Mode, "displayControls")));
            Assert.IsType<SplashMode>(game.Get(() => game.Mode));
            // Up from 1 reaches 0, which opens match setup.
            game.Tilt(0, Up);
            game.Press(0, Buttons.A);
            game.Until(() => game.Mode is MenuMode, 10, "match setup");
        }

        [Fact]
        public void ExitGameEndsTheProgram()
        {
            game.ToTitle();
            OpenTitleItem(2);
            // Item 2 ends the program; the test polls up to 120 times at 50 ms, six seconds in
            // all, for Run to return.
            for (int i = 0; i < 120 && !game.RunReturned; i++)
                System.Threading.Thread.Sleep(50);
            Assert.True(game.RunReturned);
        }

        [Fact]
        public void CreditsScrollUpAndReturnToTheTitle()
        {
            game.ToTitle();
            OpenTitleItem(3);
            game.Until(() => game.Mode is CreditsMode, 10, "the credits");
            var credits = game.Get(() => (List<Credit>)Field(game.Mode, "creditList"));
            float first = game.Get(() => credits[0].position.Y);
            game.Frames(30);
            // After 30 frames the first credit must have risen by more than 20 pixels.
            Assert.True(game.Get(() => credits[0].position.Y) < first - 20);
            game.Press(0, Buttons.A);
            Assert.IsType<SplashMode>(game.Get(() => game.Mode));

            OpenTitleItem(3);
            game.Until(() => game.Mode is CreditsMode, 10, "the credits again");
            credits = game.Get(() => (List<Credit>)Field(game.Mode, "creditList"));
            // The scroll takes minutes; the list is moved on to just before the last line leaves.
            game.Do(() =>
            {
                // The shift puts the last credit at y -90, so the credits end within 30 frames.
                float shift = credits.Last().position.Y + 90;
                foreach (var c in credits)
                    c.Move(c.position.X, c.position.Y - shift);
            });
            Assert.IsType<CreditsMode>(game.Get(() => game.Mode));
            game.Until(() => game.Mode is SplashMode, 30, "the title once every credit has left");
        }

        [Fact]
        public void BuyFullGameAsksForASignInAndTheGameStaysATrial()
        {
            game.ToTitle();
            var console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                OpenTitleItem(4);
                game.Frames(5);
            }
            finally
            {
                Console.SetOut(console);
            }
            // "Please Sign In" should come from the message box line and "sign-in" from
            // ShowSignIn.
            Assert.Contains("Please Sign In", output.ToString());
            Assert.Contains("sign-in", output.ToString());
            Assert.True(Guide.IsTrialMode);
            Assert.IsType<SplashMode>(game.Get(() => game.Mode));
        }

        string Choice(int node)
        {
            return game.Get(() =>
            {
                var nodes = (List<MenuNode>)Field(game.Mode, "nodes");
                // Reads the text shown for the node's current value.
                return nodes[node].values[nodes[node].currentIndex];
            });
        }

        /// <summary>
        /// Moves the setup highlight to a node and scrolls it by steps (left when negative).
        /// </summary>
        void Choose(int node, int steps)
        {
            // Tilts down until the node is highlighted, wrapping past the last node where needed,
            // then tilts sideways |steps| times.
            while (game.Get(() => (int)Field(game.Mode, "_currNodeIndex")) != node)
                game.Tilt(0, Down);
            for (int i = 0; i < Math.Abs(steps); i++)
                game.Tilt(0, steps > 0 ? Right : Left);
        }

        void OpenSetup(bool trial)
        {
            game.ToTitle();
            // Trial mode is set on the game thread before the setup opens.
            game.Do(() => Guide.IsTrialMode = trial);
            OpenTitleItem(0);
            game.Until(() => game.Mode is MenuMode, 10, "match setup");
        }

        bool SignedIn(int pad)
        {
            // Whether the pad at this index has joined on the setup screen.
            return game.Get(() => ((ControllerSignInUI)Field(game.Mode, "controllerSignIn")).SignInControllers[pad].SignedIn);
        }

        [Fact]
        public void MatchSetupJoinsPlayersChoosesTheMatchAndKeepsATrialToItsOneMatch()
        {
            OpenSetup(true);
            game.Press(0, Buttons.A);
            game.Press(1, Buttons.A);
            Assert.True(SignedIn(0) && SignedIn(1));
            game.Press(1, Buttons.B);
            Assert.False(SignedIn(1));
            Assert.IsType<MenuMode>(game.Get(() => game.Mode));
            game.Press(1, Buttons.A);

            // The defaults, which a trial cannot change.
            Assert.Equal(new[] { "Stock", "3 Lives", "Ranger Apartments" }, new[] { Choice(0), Choice(1), Choice(2) });
            Choose(0, 1);
            Assert.Equal("Timed", Choice(0));
            Assert.Equal("2 Minutes", Choice(1));
            Choose(1, -1);
            Assert.Equal("1 Minute", Choice(1));
            Choose(2, 1);
            Assert.Equal("The Hangar", Choice(2));
            Choose(0, 1);
            // Deathmatch is two steps right of Stock, and its default is "10 Kills".
            Assert.Equal("10 Kills", Choice(1));

            game.Press(0, Buttons.Start);
            // In a trial, Start with changed choices shows a warning instead of a match;
            // dismissing it with A puts the defaults back.
            Assert.True(game.Get(() => (bool)Field(game.Mode, "displayMessedUp")));
            Assert.IsType<MenuMode>(game.Get(() => game.Mode));
            game.Press(0, Buttons.A);
            Assert.False(game.Get(() => (bool)Field(game.Mode, "displayMessedUp")));
            Assert.Equal(new[] { "Stock", "3 Lives", "Ranger Apartments" }, new[] { Choice(0), Choice(1), Choice(2) });

            Choose(2, -1);
            game.Press(0, Buttons.Start);
            Assert.True(game.Get(() => (bool)Field(game.Mode, "displayMessedUp")));
            // B also dismisses the warning, and the stage goes back to the default.
            game.Press(0, Buttons.B);
            Assert.Equal("Ranger Apartments", Choice(2));
            Assert.IsType<MenuMode>(game.Get(() => game.Mode));

            // The first B from pad two withdraws its join; the second, from a pad that has not
            // joined, goes back to the title.
            game.Press(1, Buttons.B);
            Assert.IsType<MenuMode>(game.Get(() => game.Mode));
            game.Press(1, Buttons.B);
            game.Until(() => game.Mode is SplashMode, 10, "the title on B from a pad that has not joined");
            OpenSetup(true);
            game.Press(0, Buttons.Back);
            game.Until(() => game.Mode is SplashMode, 10, "the title on Back");
        }
    }

    /// <summary>
    /// Keeps the test that ends the running game for last.
    /// </summary>
    public class ExitLast : ITestCaseOrderer
    {
        /// <summary>
        /// OrderBy is stable and false sorts before true, so every other test keeps its order and
        /// ExitGameEndsTheProgram runs last.
        /// </summary>
        public IEnumerable<TTestCase> OrderTestCases<TTestCase>(IEnumerable<TTestCase> testCases) where TTestCase : ITestCase
        {
            return testCases.OrderBy(t => t.TestMethod.Method.Name == nameof(GameTests.ExitGameEndsTheProgram));
        }
    }
}
