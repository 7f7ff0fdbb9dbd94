/*
 * Pause overlay that keeps the interrupted mode, draws it under a box with two messages, and reads
 * only the pausing controller. Releasing and then pressing Start returns to the paused mode
 * without reloading it. Holding A and B together switches to a FinishedMode, which ends the match
 * as a draw.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using PlatformDataLibrary;

namespace RangerWars
{
    class PauseMode:Mode
    {
        Mode pausedMode;
        PlayerIndex pi;
        List<PlayerActor> players;
        /// <summary>
        /// Becomes true once Start is seen released, so the press that opened the pause does not
        /// close it on the next frame.
        /// </summary>
        bool active;
        Credit whoPausedCredit;
        Credit drawNote;
        bool finished;
        Texture2D pauseBox;

        public PauseMode(Mode PausedMode, PlayerIndex index, List<PlayerActor> players)
        {
            pausedMode = PausedMode;
            pi = index;
            active = false;
            this.players = players;
            finished = false;
        }

        public override void Load(ContentManager content)
        {
            // Controller numbers are shown one-based: PlayerIndex.One, whose value is 0, displays
            // as 1.
            whoPausedCredit = new Credit("Controller " + ((int)pi + 1) + " has paused the game.",
                content.Load<SpriteFont>("CreditFont"), Color.Black,
                new Vector2(Utils.FullScreen.Center.X, Utils.FullScreen.Top + 100));
            drawNote = new Credit("To draw the game press 'A' and 'B'",
                content.Load <SpriteFont> ("CreditFont"), Color.Black,
                new Vector2(Utils.FullScreen.Center.X, Utils.FullScreen.Top + 130));
            pauseBox = content.Load<Texture2D>("pauseBox");
        }

        public override void Update(GameTime gameTime)
        {
            if (GamePad.GetState(pi).Buttons.Start == ButtonState.Released)
                active = true;
            else if (active)
            {
                // NoLoad stops Game1 from calling Load on the resumed mode again, so it keeps its
                // state.
                pausedMode.NoLoad = true;
                NewMode = pausedMode;
            }
                
            if (GamePad.GetState(pi).Buttons.A == ButtonState.Pressed)
                if (GamePad.GetState(pi).Buttons.B == ButtonState.Pressed)
                {
                    finished = true;
                    // From here on, finished hides the draw hint in this mode's Draw; FinishedMode
                    // receives this mode as its first argument.
                    NewMode = new FinishedMode(this, null, players);
                }

        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Drawing the paused mode first leaves the game visible underneath the overlay.
            pausedMode.Draw(spriteBatch);
            // A fixed pixel rectangle, not derived from the screen size.
            spriteBatch.Draw(pauseBox, new Rectangle(150, 73, 503, 91), Color.White);
            whoPausedCredit.Draw(spriteBatch);
            if (!finished)
                drawNote.Draw(spriteBatch);
        }
    }
}
