/*
 * Runs the game-options screen, where three MenuNodes (game mode, its limit and stage) are changed
 * through MenuController events and the sign-in UI decides when to start. Each Update polls the
 * controller, which raises the directional and button handlers, then checks whether the chosen
 * options may be played. In trial mode only Stock, a limit of 3 and "Ranger Apartments" are
 * allowed, and any other choice raises a flag whose warning popup appears on Start. When play may
 * begin, a Referee is built from the selected nodes and handed to a new GameMode. Load must run
 * before Update or Draw, because it adds the stage node and creates the sign-in UI.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PlatformDataLibrary;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;

namespace RangerWars
{
    class MenuMode : Mode
    {
        /// <summary>
        /// Index 0 is the game mode, 1 the limit tied to it and 2 the stage. The constructor adds
        /// the first two and Load adds the stage.
        /// </summary>
        List<MenuNode> nodes;
        Texture2D background;
        Texture2D tutorialPopup;
        Texture2D trialPopup;

        /// <summary>
        /// These are static so that MenuNodes built without their own font can draw with them; they
        /// are set in Load.
        /// </summary>
        public static SpriteFont font;
        public static Color ActiveColor;
        public static Color InactiveColor;

        #region controller management
        public SpriteFont ActiveSignInNorm;
        public SpriteFont InactiveSignInNorm;
        private MenuController MenuController;
        private ControllerSignInUI controllerSignIn;
        #endregion

        private Cue currentSound;
        private Credit naviSaysPressStart;
        List<bool> signedIn;
        /// <summary>
        /// Set when trial mode finds a disallowed set of options; Start then turns on the warning
        /// popup.
        /// </summary>
        bool doneMessedUp;
        /// <summary>
        /// Whether the trial warning popup is drawn; Update clears it once
        /// displayMessedUpAcknowledged is set.
        /// </summary>
        bool displayMessedUp;
        /// <summary>
        /// Once set, every Update signs all controllers in and builds a new GameMode.
        /// </summary>
        bool tutorialModeActivated;
        bool displayMessedUpAcknowledged;

        private Credit Title;
        private Credit GameModeSubTitle;
        private Credit StageSubTitle;
        
        int _currNodeIndex;
        //use this to make the thing scale between 0 to about 6
        private int currentNodeIndex
        {
            get { return _currNodeIndex; }
            // Deactivates the node being left, wraps the new value around the list and activates
            // the node entered. With three nodes, moving down from 2 gives 3, which becomes 0, and
            // moving up from 0 gives -1, which becomes 2.
            set
            {
                nodes[_currNodeIndex].Active = false;  // set inactive when you leave
                int newnode = value;
                if (value >= nodes.Count)
                {
                    newnode = 0;
                } if (value < 0)
                {
                    newnode = nodes.Count - 1;
                }
                _currNodeIndex = newnode;
                nodes[_currNodeIndex].Active = true; // set active when you enter
            }
        }
        public MenuMode()
        {
            InitNodes();
            MenuController = new MenuController();
            MenuController.DirectionalEvent += new MenuController.DirectionalDelegate(MenuController_DirectionalEvent);
            MenuController.ButtonPressEvent += new MenuController.ButtonPressDelegate(MenuController_ButtonPressEvent);
            // Setting the index through the property highlights the first node; only two nodes
            // exist at this point.
            currentNodeIndex = 0;
            doneMessedUp = false;
            tutorialModeActivated = false;
            displayMessedUp = false;
            displayMessedUpAcknowledged = true;
        }

        /// <summary>
        /// A or B while the trial warning is shown dismisses it, marks the press handled and puts
        /// the first three options back to their first entries. Back always returns to the splash
        /// screen.
        /// </summary>
        void MenuController_ButtonPressEvent(ButtonPressEventArgs e, object sender)
        {
            switch(e.Button)
            {
                case Button.A :
                    if(displayMessedUp)
                    {
                        displayMessedUpAcknowledged = true;
                        e.Handled = true;
                        resetToTrialOptions();
                    }
                    break;
                case Button.Back :
                    NewMode = new SplashMode();
                    SoundManager.PlaySound("MenuBack");
                    break;
                case Button.Start :
                    // The first Start after a disallowed choice shows the warning, and a Start
                    // while it is shown dismisses it.
                    if (doneMessedUp && !displayMessedUp)
                    {
                        displayMessedUp = true;
                        displayMessedUpAcknowledged = false;
                    }
                    else if (displayMessedUp)
                    {
                        displayMessedUpAcknowledged = true;
                    }
                    break;
                case Button.B :
                    // B leaves the menu only if the pressing controller is not signed in, no
                    // tutorial is pending and no warning is up. e.PI is cast to index
                    // SignInControllers.
                    if(!(controllerSignIn.SignInControllers[(int) e.PI].SignedIn) 
                        && !(controllerSignIn.TutorialMode) && !displayMessedUp)
                    {
                        SoundManager.PlaySound("MenuBack");
                        NewMode = new SplashMode();
                    }
                    else if (displayMessedUp)
                    {
                        displayMessedUpAcknowledged = true;
                        e.Handled = true;
                        resetToTrialOptions();
                    }
                    break;
            }
        }

        /// <summary>
        /// Scrolls each node left until it sits at index 0: Stock, "3 Lives" and the first stage
        /// name. Each step on node 0 fires its change event, so node 1 is switched back to the
        /// lives list before node 1 is reset itself.
        /// </summary>
        private void resetToTrialOptions()
        {
            while (nodes[0].currentIndex != 0)
            {
                nodes[0].ScrollLeft();
            }
            while (nodes[1].currentIndex != 0)
            {
                nodes[1].ScrollLeft();
            }
            while (nodes[2].currentIndex != 0)
            {
                nodes[2].ScrollLeft();
            }
        }
        private void InitNodes()
        {
            // The limit lists are passed in the same order as the mode names, so mode index 0, 1
            // or 2 selects lives, minutes or kills.
            List<string> types = new List<string>();
            types.Add("Stock");
            types.Add("Timed");
            types.Add("Deathmatch");

            nodes = new List<MenuNode>();

            MenuNode type = new MenuNode(new Vector2(320, 130), types);
            

            List<string> Lives = GenerateNumberList("Lives", "Life", 99, 3);
            List<string> Minutes = GenerateNumberList("Minutes", "Minute", 9, 2);
            List<string> Kills = GenerateNumberList("Kills", "Kill", 99, 10);
                      
            DependantMenuNode limit = new DependantMenuNode(new Vector2(320, 160), type, Lives, Minutes, Kills);

            nodes.Add(type);
            nodes.Add(limit);
        }

        /// <summary>
        /// Lists Default..Maximum in the plural, then the singular for 1, then 2..Default-1, so the
        /// default comes first and scrolling left from it reaches the smaller counts. For ("Lives",
        /// "Life", 99, 3) this gives "3 Lives" … "99 Lives", "1 Life", "2 Lives"; with Default 2
        /// the last loop adds nothing. When Default is at least 2 the list holds Maximum entries,
        /// each starting with its number for ParseValue.
        /// </summary>
        private List<string> GenerateNumberList(string Plural, string Singular, int Maximum, int Default)
        {
            List<string> list = new List<string>();
            for (int i = Default; i <= Maximum; i++)
            {
                list.Add(i + " " + Plural);
            }
            list.Add(1 + " " + Singular);
            for (int i = 2; i < Default; i++)
            {
                list.Add(i + " " + Plural);
            }
            return list;
        }

        /// <summary>
        /// Left and Right change the selected node's choice, while Up and Down move between nodes
        /// through the wrapping index.
        /// </summary>
        void MenuController_DirectionalEvent(DirectionalEventArgs e, object sender)
        {
            switch (e.Direction)
            {
                case Direction.Left:
                    nodes[currentNodeIndex].ScrollLeft();
                    break;
                case Direction.Right:
                    nodes[currentNodeIndex].ScrollRight();
                    break;
                case Direction.Up:
                    currentNodeIndex--;
                    break;
                case Direction.Down:
                    currentNodeIndex++;
                    break;
            }
            // If the MenuMode was in doneMessedUp state, but the directional keys are being touched, reset doneMessedUp to false.
            if (doneMessedUp)
            {
                doneMessedUp = false;
            }
        }
        /// <summary>
        /// Sets the static font and colours used by MenuNode.Draw, creates the sign-in UI and adds
        /// the stage node as nodes[2]. The menu music also starts here.
        /// </summary>
        public override void Load(ContentManager content)
        {
            background = content.Load<Texture2D>("menu");
            font = content.Load<SpriteFont>("ArialOfMenu");
            SpriteFont bigMenuFont = content.Load<SpriteFont>("BigMenuFont");
            SpriteFont subtitleFont = content.Load<SpriteFont>("SubtitleFont");
            ActiveColor = Color.CornflowerBlue;
            InactiveColor = Color.Black;
            #region controller management
            ActiveSignInNorm = content.Load<SpriteFont>("ActiveSignIn");
            InactiveSignInNorm = content.Load<SpriteFont>("InactiveSignIn");
            
            // The sign-in UI gets the same MenuController whose events this class handles.
            controllerSignIn = new ControllerSignInUI(MenuController, ActiveSignInNorm, InactiveSignInNorm, content);
            #endregion
            tutorialPopup = content.Load<Texture2D>("PracticeModeMenu");
            trialPopup = content.Load<Texture2D>("TrialWarning");
            initScreenNodes(content);
            SoundManager.LoadSoundBank("Menu Mode");
            currentSound = SoundManager.GetSound("MenuMusic");
            currentSound.Play();
            naviSaysPressStart = new Credit("PRESS 'START' TO BEGIN THE GAME", font, Color.Black, new Vector2(400, 400));
            Title = new Credit("GAME OPTIONS:", bigMenuFont, Color.Black, new Vector2(250, 50));
            GameModeSubTitle = new Credit("Game Mode:", subtitleFont, Color.Black, new Vector2(290, 100));
            StageSubTitle = new Credit("Stage:", subtitleFont, Color.Black, new Vector2(280, 230));
        }
        /// <summary>
        /// Pictures are matched to stage names by position, so their order must follow the display
        /// list built from the map's keys below. Both have ten entries.
        /// </summary>
        private void initScreenNodes(ContentManager content)
        {
            List<Texture2D> pictures = new List<Texture2D>();
            // Testing level
            pictures.Add(content.Load<Texture2D>("bricktownnewThumb"));
            // hangar
            pictures.Add(content.Load<Texture2D>("Hangarthumb"));
            // troll
            pictures.Add(content.Load<Texture2D>("trollworldThumb"));
            // circuit
            pictures.Add(content.Load<Texture2D>("circuitBoardThumb"));
            // crib
            pictures.Add(content.Load<Texture2D>("YellowsCribthumb"));
            // tree
            pictures.Add(content.Load<Texture2D>("treelevelthumb"));
            // space
            pictures.Add(content.Load<Texture2D>("spacebabythumb"));
            // suns
            pictures.Add(content.Load<Texture2D>("mc_level_thumb"));
            // abstract
            pictures.Add(content.Load<Texture2D>("forestofweirdthumb"));
            // pagoda
            pictures.Add(content.Load<Texture2D>("pagodathumb"));

            // Init the map for converting the displayed level name to the actual level XML name
            displayToNameMap = new Dictionary<string, string>();
            //bricktown
            displayToNameMap.Add("Ranger Apartments", "StageTest");
            //hangar
            displayToNameMap.Add("The Hangar", "hangarVille");
            //troll
            displayToNameMap.Add("Troll World","trollworldXML");
            //circuit
            displayToNameMap.Add("Electric Epitaph","circuitboardXML");
            //crib
            displayToNameMap.Add("Yellow's Crib","YellowsCribXML");
            //tree
            displayToNameMap.Add("The Forest","treelevelXML");
            //space
            displayToNameMap.Add("Respawn Room","spacebabyalternateXML");
            //suns
            displayToNameMap.Add("Staring at the Sun","mclevel");
            //abstract
            displayToNameMap.Add("Valley of Shadow","abstract_level");
            //pagoda
            displayToNameMap.Add("Pagoda","pagodaXML");

            // The names shown to the player are the map's keys; GenerateReferee looks the chosen
            // one up again to get the level name.
            List<string> display = new List<string>();
            foreach (string name in displayToNameMap.Keys)
            {
                display.Add(name);
            }

            MenuNodeWithPictures type = new MenuNodeWithPictures(new Vector2(300, 260), display, pictures);
            nodes.Add(type);
        }
        /// <summary>
        /// Polls the controller first, so the directional and button handlers run before the checks
        /// below. In trial mode any set of options other than the allowed one raises doneMessedUp
        /// and cancels a pending start or tutorial every frame.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            MenuController.Update(gameTime);
            GamePadState gamepad = GamePad.GetState(PlayerIndex.One);
            // Exprimental: Determine if user messed up by choosing a user content level
            if (Guide.IsTrialMode)
            {
                // ParseValue reads the leading number, so "3 Lives" gives 3. In Timed or
                // Deathmatch, node 0 is not at 0 and the check fails anyway.
                if (nodes[2].values[nodes[2].currentIndex] != "Ranger Apartments" || nodes[0].currentIndex != 0 || ParseValue(nodes[1]) != 3)
                {
                    doneMessedUp = true;
                    controllerSignIn.SwitchModes = false;
                    controllerSignIn.TutorialMode = false;
                }
            }
            // Experimental: If player chooses back to a trial mode option, go back to the menu
            if (Guide.IsTrialMode && nodes[2].values[nodes[2].currentIndex] == "Ranger Apartments" && nodes[0].currentIndex == 0 && ParseValue(nodes[1]) == 3)
            {
                doneMessedUp = false;
            }

            // Switch to GameMode
            if (controllerSignIn.SwitchModes)
            {
                // && binds tighter than ||, so outside trial mode any choice starts the game, and
                // in trial mode only the allowed set does. Otherwise the start is cancelled and
                // every controller is signed out.
                if (!Guide.IsTrialMode || nodes[2].values[nodes[2].currentIndex] == "Ranger Apartments" && nodes[0].currentIndex == 0 && ParseValue(nodes[1]) == 3)
                {
                    NewMode = new GameMode(GenerateReferee());
                }
                else
                {
                    doneMessedUp = true;
                    controllerSignIn.SwitchModes = false;
                    controllerSignIn.TutorialMode = false;
                    debug_setAllSignInFalse();
                }
            }
            if (controllerSignIn.TutorialMode)
            {
                // If its in demo, and the correct level is picked, go to the gameMode. Otherwise, say something in top right.
                if (!Guide.IsTrialMode || nodes[2].values[nodes[2].currentIndex] == "Ranger Apartments" && nodes[0].currentIndex == 0 && ParseValue(nodes[1]) == 3)
                {

                    // The tutorial begins only when the player who asked for it holds A, and the
                    // flag then stays set.
                    if (GamePad.GetState(controllerSignIn.TutorialedPlayer).IsButtonDown(Buttons.A))
                    {
                        tutorialModeActivated = true;
                    }
                }
                else
                {
                    doneMessedUp = true;
                    controllerSignIn.SwitchModes = false;
                    controllerSignIn.TutorialMode = false;
                    debug_setAllSignInFalse();
                }
            }
            // Signs every controller in before building the referee, so generateLogInStatus
            // reports all slots as playing.
            if (tutorialModeActivated)
            {
                debug_setAllSignInTrue();
                NewMode = new GameMode(GenerateReferee());
                controllerSignIn.SwitchModes = true;
            }
            // Handlers ran inside MenuController.Update above, so the popup closes at the end of
            // the same Update in which it was acknowledged.
            if (displayMessedUpAcknowledged)
            {
                displayMessedUp = false;
            }
        }
        private void debug_setAllSignInTrue()
        {
            foreach (SingleControllerUI single in controllerSignIn.SignInControllers)
            {
                single.SignedIn = true;
            }
        }
        private void debug_setAllSignInFalse()
        {
            foreach (SingleControllerUI single in controllerSignIn.SignInControllers)
            {
                single.SignedIn = false;
            }
        }
        /// <summary>
        /// Picks the referee from the mode index. The limit node's leading number means lives for
        /// Stock, minutes for Timed and kills for Deathmatch.
        /// </summary>
        private Referee GenerateReferee()
        {
            bool[] isLoggedIn = generateLogInStatus();
            // Hack to fix up a bug with the displayed string not matching up with what the game thinks the level name should be.
            string levelName = nodes[2].values[nodes[2].currentIndex];
            levelName = displayToNameMap[levelName];
            switch (nodes[0].currentIndex)
            {
                case 0 : //Stock
                    return new StockReferee(ParseValue(nodes[1]), isLoggedIn, levelName);
                case 1 : //Time
                    int minutes = ParseValue(nodes[1]);
                    // For example, "2 Minutes" gives 2 * 60 * 1000 = 120000 ms.
                    int miliseconds = minutes * 60 * 1000;
                    return new TimeReferee(miliseconds, isLoggedIn, levelName);
                case 2://Deathmatch
                   return new DeathMatchReferee(ParseValue(nodes[1]), isLoggedIn, levelName);
                default:
                    throw new Exception("Could not Generate Referee");
            }
        }

        /// <summary>
        /// Copies each sign-in slot's SignedIn flag, in order, into a four-slot array. More than
        /// four slots would overflow it, and fewer leave the rest false.
        /// </summary>
        private bool[] generateLogInStatus()
        {
            bool[] active = new bool[4];
            int count = 0;
            foreach (SingleControllerUI single in controllerSignIn.SignInControllers)
            {
                active[count++] = single.SignedIn;
            }
            
            return active;
        }
        /// <summary>
        /// Reads the text before the first space of the selected entry, so "10 Kills" gives 10.
        /// int.Parse throws if the entry does not start with a number.
        /// </summary>
        private int ParseValue(MenuNode menuNode)
        {
            string timeString = menuNode.values[menuNode.currentIndex].Split(' ')[0];
            return int.Parse(timeString);
        }
        #region UI Elements

        // UI Elements
        private bool isSomeoneLoggedIn(SingleControllerUI[] singleControllerUI)
        {
            // Stops at the first signed-in controller; an empty array gives false.
            foreach(SingleControllerUI single in singleControllerUI) 
            {
                if (single.SignedIn)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Keys are the stage names shown in the menu and values are the level names passed to the
        /// referee; the map is filled in initScreenNodes.
        /// </summary>
        private Dictionary<string, string> displayToNameMap;

        #endregion

        /// <summary>
        /// Draws the background stretched to the screen, then the nodes and the sign-in UI, then
        /// the popups so they cover what is beneath, and last the prompt and titles.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(background, new Rectangle(0, 0, (int)Utils.ScreenSize.X, (int)Utils.ScreenSize.Y),
                Color.White);
            foreach (MenuNode node in nodes)
            {
                node.Draw(spriteBatch);
            }

            controllerSignIn.Draw(spriteBatch);
            if (displayMessedUp)
            {
                // The destination position is the screen centre and the origin (253, 66) is about
                // half of the 507 by 133 source, so the popup is centred on screen.
                spriteBatch.Draw(trialPopup, new Rectangle(Utils.FullScreen.Width/2, Utils.FullScreen.Height/2, 507, 133),
                    new Rectangle(0, 0, 507, 133), Color.White, 0f,
                    new Vector2(253, 66), SpriteEffects.None, 0f);
            }
            if (controllerSignIn.TutorialMode)
            {
                spriteBatch.Draw(tutorialPopup, new Rectangle(Utils.FullScreen.Width / 2, Utils.FullScreen.Height / 2, 507, 133),
                    new Rectangle(0, 0, 507, 133), Color.White, 0f,
                    new Vector2(253, 66), SpriteEffects.None, 0f);
            }
            // The start prompt appears once at least one controller is signed in.
            if (isSomeoneLoggedIn(controllerSignIn.SignInControllers))
            {
                naviSaysPressStart.Draw(spriteBatch);
            }

            Title.Draw(spriteBatch);
            GameModeSubTitle.Draw(spriteBatch);
            StageSubTitle.Draw(spriteBatch);
        }
    }
}
