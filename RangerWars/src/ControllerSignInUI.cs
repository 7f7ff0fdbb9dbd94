/*
 * Runs the four-slot join screen. Each press raised by the MenuController goes through the Start
 * check, then B, then A. A and B set or clear the SignedIn flag of the matching
 * SingleControllerUI. Start reads those flags to decide between SwitchModes for a match or
 * TutorialMode with TutorialedPlayer for single-pad practice. Slots are built once and indexed by
 * PlayerIndex, so slot 0 is pad One through slot 3 for pad Four.
 */
using PlatformDataLibrary;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using PlatformDataLibrary.Interfaces;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace RangerWars
{
    /// <summary>
    /// Tracks which of the four pads have joined and turns Start presses into flags. MenuMode polls
    /// those flags in Update.
    /// </summary>
    public class ControllerSignInUI : PlatformDataLibrary.IDrawable, IWorldObject
    {
        private SpriteFont activeFontNorm;
        private SpriteFont inactiveFontNorm;
        private Vector2 position;
        /// <summary>
        /// Only a Start press from a joined pad, while two or more pads are joined, sets this to
        /// true, and nothing in this class lowers it again.
        /// </summary>
        public bool SwitchModes;
        /// <summary>
        /// Set when the only joined pad presses Start. A later B press from any pad clears it
        /// instead of signing that pad out.
        /// </summary>
        public bool TutorialMode;
        /// <summary>
        /// Starts as pad One and keeps its last value after TutorialMode is cleared.
        /// </summary>
        public PlayerIndex TutorialedPlayer;
        /// <summary>
        /// Slot order matches the PlayerIndex values, which checkAButton relies on when it casts
        /// the index straight to an array position.
        /// </summary>
        public SingleControllerUI[] SignInControllers = new SingleControllerUI[4];
        private float distanceFromTop = 150;
        public ControllerSignInUI(MenuController controller, SpriteFont activeFontNorm, SpriteFont inactiveFontNorm, ContentManager content)
        {
            controller.ButtonPressEvent += new MenuController.ButtonPressDelegate(controller_ButtonPressEvent);
            position = new Vector2();
            this.activeFontNorm = activeFontNorm;
            this.inactiveFontNorm = inactiveFontNorm;
            SwitchModes = false;
            TutorialedPlayer = PlayerIndex.One;
            TutorialMode = false;
            // Slots sit in one row at y 449, 166 pixels apart (84, 250, 416, 582), and each has
            // its own head sprite.
            SignInControllers[0] = new SingleControllerUI(PlayerIndex.One, controller, activeFontNorm, inactiveFontNorm, new Vector2(84, 449), content.Load<Texture2D>(@"SpriteSet\head_Blue"));
            SignInControllers[1] = new SingleControllerUI(PlayerIndex.Two, controller, activeFontNorm, inactiveFontNorm, new Vector2(250, 449), content.Load<Texture2D>(@"SpriteSet\head_Red"));
            SignInControllers[2] = new SingleControllerUI(PlayerIndex.Three, controller, activeFontNorm, inactiveFontNorm, new Vector2(416, 449), content.Load<Texture2D>(@"SpriteSet\head_Yellow"));
            SignInControllers[3] = new SingleControllerUI(PlayerIndex.Four, controller, activeFontNorm, inactiveFontNorm, new Vector2(582, 449), content.Load<Texture2D>(@"SpriteSet\head_Green"));
            
        }

        

        void controller_ButtonPressEvent(ButtonPressEventArgs e, object sender)
        {
            // Start is checked first, so it sees who was joined before this event.
            checkStartButton(e);
            checkBButton(e);
            checkAButton(e);
        }

        private void checkBButton(ButtonPressEventArgs e)
        {
            if (e.Handled)
            {
                return;
            }
            if (e.Button == Button.B)
            {
                // While practice is open, B only closes it and the pad stays joined. The next
                // Start from that pad reopens practice or, if another pad has joined meanwhile,
                // starts a match.
                if (TutorialMode)
                {
                    TutorialMode = false;
                    return;
                }
                // Signs out the pressing pad. A B from a pad that never joined still plays the
                // back sound and leaves it unjoined.
                switch (e.PI)
                {
                    case PlayerIndex.One:
                        SignInControllers[0].BWasHit();
                        break;
                    case PlayerIndex.Two:
                        SignInControllers[1].BWasHit();
                        break;
                    case PlayerIndex.Three:
                        SignInControllers[2].BWasHit();
                        break;
                    case PlayerIndex.Four:
                        SignInControllers[3].BWasHit();
                        break;
                    
                }
            }
        }

        private void checkAButton(ButtonPressEventArgs e)
        {
            // A on a pad that has already joined keeps it joined and replays the choose sound.
            if (e.Button != Button.A)
            {
                return;
            }
            if (e.Handled)
            {
                return;
            }
            // A joins the pressing pad.
            SignInControllers[(int)e.PI].AWasHit();
            
        }

        private void checkStartButton(ButtonPressEventArgs e)
        {
            if (e.Button == Button.Start)
            {
                // Counts all four slots, not only the presser, so pads that joined earlier in any
                // order count toward the two.
                bool activeControllers = checkSignedInCount();
                // Start from a joined pad begins a match when at least two pads have joined. With
                // one joined pad it opens practice for that pad instead. Start from a pad that has
                // not joined does nothing.
                if (activeControllers && checkIfControllerLoggedIn(e))
                {
                    // For example, with pads One and Three joined, Start from Three finds a count
                    // of 2 and a joined presser, so a match is flagged. Start from pad Two in the
                    // same state changes nothing.
                    SwitchModes = true;
                } else if (!activeControllers && checkIfControllerLoggedIn(e))
                {
                    // Reached only when the presser is the single joined pad, since it has joined
                    // yet fewer than two have.
                    TutorialMode = true;
                    TutorialedPlayer = e.PI;
                }
            }
        }

        private bool checkIfControllerLoggedIn(ButtonPressEventArgs e)
        {
            bool ready = false;
            switch (e.PI)
            {
                case PlayerIndex.One:
                    if (SignInControllers[0].SignedIn)
                    {
                        ready = true;
                    }
                    break;
                case PlayerIndex.Two:
                    if (SignInControllers[1].SignedIn)
                    {
                        ready = true;
                    }
                    break;
                case PlayerIndex.Three:
                    if (SignInControllers[2].SignedIn)
                    {
                        ready = true;
                    }
                    break;
                case PlayerIndex.Four:
                    if (SignInControllers[3].SignedIn)
                    {
                        ready = true;
                    }
                    break;
            }
            return ready;
        }

        private bool checkSignedInCount()
        {
            int count = 0;
            foreach (SingleControllerUI controller in SignInControllers)
            {
                if (controller.SignedIn)
                {
                    count++;
                }
            }
            // Two players are the minimum for a match.
            if (count >= 2)
            {
                return true;
            }
            return false;
        }

        #region IDrawable Members

        public bool Visible
        {
            get
            {
                return true;
            }
            set
            {
                
            }
        }

        public void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch sb)
        {
            // Draws the slots in index order. Each slot picks its own text and head, so this adds
            // no layout.
            foreach (SingleControllerUI controller in SignInControllers)
            {
                controller.Draw(sb);
            }
        }

        #endregion
    }
}
