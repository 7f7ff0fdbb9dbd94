/*
 * Runs the title menu: Load plays the title music and builds the entries, and during Update the
 * MenuController raises direction and button events whose handlers move the highlight or act on
 * the chosen entry. Up and Down wrap around the list, A activates the highlighted entry, and any
 * button closes the controller diagram while it is shown. In trial mode a purchase entry is added
 * and selected first. When the current profile cannot buy, a message-box callback sets a pending
 * flag that later Updates turn into a sign-in prompt once the guide is closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PlatformDataLibrary;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace RangerWars
{
    public class SplashMode : Mode
    {
        Cue currentSound;
        MenuController menuController;

        Texture2D background;
        List<MenuNode> nodes;

        SpriteFont font;
        int _currNodeIndex;
        bool displayControls;
        Texture2D controls;

        /// <summary>
        /// Clears the old entry's highlight, wraps out-of-range values and highlights the new
        /// entry: with four entries, 4 becomes 0 and -1 becomes 3. It reads nodes, so it must not
        /// be assigned before Load builds the list.
        /// </summary>
        private int currentNodeIndex
        {
            get
            {
                return _currNodeIndex;
            }
            set
            {
                nodes[_currNodeIndex].Active = false;
                var val = value;
                if (value >= nodes.Count)
                {
                    val = 0;
                }

                if (value < 0)
                {
                    val = nodes.Count - 1;
                }

                _currNodeIndex = val;
                nodes[_currNodeIndex].Active = true;
            }
        }

        public SplashMode()
        {
            this.displayControls = false;
            this.menuController = new MenuController();
            this.menuController.DirectionalEvent += new MenuController.DirectionalDelegate(menuController_DirectionalEvent);
            this.menuController.ButtonPressEvent += new MenuController.ButtonPressDelegate(menuController_ButtonPressEvent);
        }

        void menuController_DirectionalEvent(DirectionalEventArgs e, object sender)
        {
            switch (e.Direction)
            {
                case Direction.Up:
                    this.currentNodeIndex -= 1;
                    break;
                case Direction.Down:
                    this.currentNodeIndex += 1;
                    break;
            }
        }

        /// <summary>
        /// While the diagram is shown, the first press of any button only closes it and is not
        /// acted on further.
        /// </summary>
        void menuController_ButtonPressEvent(ButtonPressEventArgs e, object sender)
        {
            if (displayControls)
            {
                displayControls = false;
                return;
            }
            if (e.Button == Button.A)
            {
                ActivateItem(currentNodeIndex, e);
            }
        }

        /// <summary>
        /// Set from the message-box callback when Change Profile is picked, and consumed by Update.
        /// </summary>
        public bool superguidehack = false;
        public ButtonPressEventArgs superhackargs;

        private void ActivateItem(int currentNodeIndex, ButtonPressEventArgs e)
        {
            // Cases follow the order in which Load adds the nodes; case 4 exists only in trial
            // mode.
            switch (currentNodeIndex)
            {
                case 0://The "Play Game" functionality
                    NewMode = new MenuMode();
                    break;
                case 1:
                    displayControls = true;
                    break;
                case 2://The "Exit Game" functionality
                    NewMode = new ExitMode();
                    break;
                case 3:
                    NewMode = new CreditsMode();
                    break;
                case 4:
                    if (e.PI.CanBuyGame())
                    {
                        Guide.ShowMarketplace(e.PI);
                    }
                    else
                    {
                        string title = "Please Sign In";
                        string desc = "The current profile does not have the privileges to purchase this game. Please sign in with a different profile.";
                        var ops = new List<string>()
                        {
                            "Change Profile",
                             "Cancel"
                        };
                        int def = 0;
                        MessageBoxIcon icon = MessageBoxIcon.Alert;
                        // The dialog is asynchronous; the callback only records the choice, option
                        // 0 being Change Profile, and the sign-in itself is opened later from
                        // Update.
                        Guide.BeginShowMessageBox(title, desc, ops, def, icon, 
                            (ar) =>
                            {
                                var sel = Guide.EndShowMessageBox(ar);
                                if (sel == 0)
                                {
                                    superguidehack = true;
                                    superhackargs = e;
                                }
                            }, null);
                    }
                    break;
            }
            // The selection sound plays for every A press, including the Controls entry.
            SoundManager.PlaySound("MenuSelect");
        }

        public override void Load(ContentManager content)
        {
            background = content.Load<Texture2D>("rangerwars_splash");
            controls = content.Load<Texture2D>("XBox_Controller");
            SoundManager.LoadSoundBank("Title Mode");
            currentSound = SoundManager.GetSound("TitleMusic");
            currentSound.Play();

            List<string> words = new List<string>();

            nodes = new List<MenuNode>();
            font = content.Load<SpriteFont>("SplashFont");

            words.Add("Play Game");
            nodes.Add(new MenuNode(new Vector2(320, 400), words, font));

            // Each entry gets its own list, so no two nodes share one.
            words = new List<string>();
            words.Add("Controls");
            nodes.Add(new MenuNode(new Vector2(320, 425), words, font));

            words = new List<string>();
            words.Add("Exit Game");
            nodes.Add(new MenuNode(new Vector2(320, 450), words, font));

            words = new List<string>();
            words.Add("Credits");
            nodes.Add(new MenuNode(new Vector2(320, 475), words, font));

            words = new List<string>();

            // Entry 0 is highlighted first; in trial mode the purchase entry, index 4 but placed
            // at y 375 above Play Game, is highlighted instead, and Up from Play Game wraps onto
            // it, matching its place on screen.
            currentNodeIndex = 0;
            if (Guide.IsTrialMode)
            {
                words.Add("Buy Full Game");
                nodes.Add(new MenuNode(new Vector2(320, 375), words, font));

                words = new List<string>();

                currentNodeIndex = 4;
            }
        }

        public override void Update(GameTime gameTime)
        {
            // While a sign-in is pending, menu input is skipped; the one-pane, online-only sign-in
            // opens on the first frame the guide is not visible.
            if (superguidehack)
            {
                if (!Guide.IsVisible)
                {
                    Guide.ShowSignIn(1, true);
                    superguidehack = false;
                }
                return;
            }

            // Highlights are re-synced from the current index every frame before input is read.
            for (int i = 0; i < nodes.Count; i++)
            {
                if (i == currentNodeIndex)
                {
                    nodes[i].Active = true;
                }
                else
                {
                    nodes[i].Active = false;
                }
            }

            menuController.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(background, Utils.FullScreen, Microsoft.Xna.Framework.Color.White);
            foreach (var node in nodes)
            {
                node.Draw(spriteBatch);
            }

            if (displayControls)
            {
                // The 440 x 274 diagram is drawn at native size with its centre (220, 137) as
                // origin, so it sits in the middle of the screen.
                spriteBatch.Draw(controls, new Rectangle(Utils.FullScreen.Width / 2, Utils.FullScreen.Height / 2, 440, 274), new Rectangle(0, 0, 440, 274), Microsoft.Xna.Framework.Color.White, 0.0f, new Vector2(220, 137), SpriteEffects.None, 0f);
            }
        }
    }
}
