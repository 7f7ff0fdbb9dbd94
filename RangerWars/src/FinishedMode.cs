/*
 * Shows the end-of-game results over the previous mode, which is drawn but no longer updated. The
 * constructor ranks players by getWeight, highest first, and hands each one a FinishedBehavior
 * with its place. That behavior animates the player and sets its CanEnd and Stats flags. Update
 * runs those behaviors and then switches to SplashMode when a player allowed to end holds Start.
 * Draw layers the previous mode, a half-alpha full-screen overlay, the players with their kill
 * counts, and a draw message when there is no winner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PlatformDataLibrary;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;

namespace RangerWars
{
    class FinishedMode : Mode
    {
        /// <summary>
        /// Null means a draw: Load picks the "Empty Noise" cue and Draw shows the draw message.
        /// </summary>
        private PlayerActor winnar;
        private SpriteFont font;
        private Cue bgMusic;
        private Mode finishedMode;
        private List<PlayerActor> players;
        private List<PlayerActor> sortedPlayers;
        Credit GameWasDrawn;
        PlayerIndex indexOfGameEnder;

        public FinishedMode(Mode finishedMode, PlayerActor gameEnder, List<PlayerActor> players)
        {
            this.finishedMode = finishedMode;
            this.winnar = gameEnder;
            this.players = players;
            sortedPlayers = sortPlayers(players);
            assignBehaviors(sortedPlayers);
        }

        private void assignBehaviors(List<PlayerActor> players)
        {
            int i = 1;
            foreach (PlayerActor pa in players)
            {
                pa.BehaviorController.Clear();
                // Starts just above the top edge, where FinishedBehavior's fall begins.
                pa.Position = new Vector2(200, -1 * Utils.RangerSize.Y);
                pa.CurrentVelocity = Vector2.Zero;
                pa.PreviousVelocity = Vector2.Zero;
                pa.Flags["Facing"] = true;
                // Places count from 1 in sorted order, matching FinishedBehavior's indexing by
                // place.
                pa.BehaviorController.Add(new FinishedBehavior(i++, players.Count));                
            }
        }

        /// <summary>
        /// Selection sort on a copy, by descending getWeight; the strict &gt; keeps the earlier
        /// player on ties. Example: weights 3, 5, 5 give the second, third, then first player.
        /// </summary>
        private List<PlayerActor> sortPlayers(List<PlayerActor> players)
        {
            List<PlayerActor> unsortedPlayers = new List<PlayerActor>(players);
            List<PlayerActor> sortedList = new List<PlayerActor>();
            while (unsortedPlayers.Count > 0)
            {
                PlayerActor current = unsortedPlayers[0];
                int currentIndex = 0;
                for (int i = 1; i < unsortedPlayers.Count; i++)
                {
                    if (unsortedPlayers[i].getWeight() > current.getWeight())
                    {
                        current = unsortedPlayers[i];
                        currentIndex = i;
                    }
                }
                sortedList.Add(current);
                unsortedPlayers.RemoveAt(currentIndex);
            }
            return sortedList;
        }

        public override void Load(ContentManager content)
        {
            font = content.Load<SpriteFont>("WinnerFont");
            SoundManager.LoadSoundBank("Finished Mode");
            if (winnar != null)
            {
                bgMusic = SoundManager.GetSound("WinMusic");
            }
            else
            {
                bgMusic = SoundManager.GetSound("Empty Noise");
            }
            GameWasDrawn = new Credit("The game was a draw", font, Color.Black, 
                new Vector2(Utils.FullScreen.Right / 2, Utils.FullScreen.Center.Y));
            bgMusic.Play();
        }

        public override void Update(GameTime gameTime)
        {
            foreach (PlayerActor pa in players)
            {
                pa.BehaviorController.Behave(pa, gameTime);
            }
            foreach (PlayerActor pa in players)
            {
                // Start is checked while held, not on release. Behaviors run first, so a CanEnd
                // set this frame already counts.
                if (GamePad.GetState(pa.PlayerIndex).Buttons.Start == ButtonState.Pressed
                    && pa.Flags["CanEnd"])
                {
                    bgMusic.Stop(AudioStopOptions.Immediate);
                    NewMode = new SplashMode();
                }
            }
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            finishedMode.Draw(spriteBatch);
            spriteBatch.Draw(Utils.BlackBox, Utils.FullScreen, new Color(1, 1, 1, 0.5f));
            // Sorted again each frame so the lowest-weight players are drawn last, on top of the
            // others.
            foreach (PlayerActor pa in sortPlayers(players))
            {
                pa.Draw(spriteBatch);
                if (pa.Flags["Stats"])
                {
                    displayStats(pa, spriteBatch);
                }
            }
            if (winnar == null)
                GameWasDrawn.Draw(spriteBatch);
        }

        private void displayStats(PlayerActor pa, SpriteBatch sb)
        {
            // Example: a score of 1 gives "1 kill" and 0 gives "0 kills". The text is doubled in
            // size while the player's Y lies between 130 and 170, around the top row.
            sb.DrawString(font, pa.Score.ToString() + " kill" + (pa.Score == 1 ? "" : "s"),
                new Vector2(pa.Position.X + 350, pa.Position.Y), Color.Black, 0, 
                Vector2.Zero, pa.Position.Y > 130 && pa.Position.Y < 170 ? 2 : 1, SpriteEffects.None, 0);
        }
    }
}
