using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using PlatformDataLibrary;
namespace RangerWars
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// The back buffer is requested at 800x600 in the constructor, and LoadContent reads the
        /// actual viewport size into Utils.ScreenSize.
        /// </summary>
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        Mode CurrentMode;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 800;
            graphics.PreferredBackBufferHeight = 600;
            Content.RootDirectory = "Content";
            // The gamer services component must be registered before Guide.IsVisible is queried in
            // Update.
            Components.Add(new GamerServicesComponent(this));
        }

        /// <summary>
        /// Handlers are stored in one shared static list, so every BehaviorController sees the same
        /// set and order. Basic runs first, then movement, then collision, then spawning.
        /// </summary>
        private static void InitHandlers()
        {
            BehaviorController.Handlers = new List<IHandler>();
            BehaviorController.Handlers.Add(new BasicHandler());
            BehaviorController.Handlers.Add(new MovementHandler());
            BehaviorController.Handlers.Add(new CollisionHandler());
            BehaviorController.Handlers.Add(new SpawnHandler());
        }


        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // Handlers are installed before any mode is created, so modes built later can rely on
            // them.
            InitHandlers();
            CurrentMode = new LogoMode();
            // The audio engine must exist before base.Initialize, because each Update calls
            // SoundManager.Update.
            SoundManager.Initialize();
            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            Viewport v = GraphicsDevice.Viewport;

            // The screen size is taken from the real viewport, which may differ from the preferred
            // back buffer size.
            Utils.ScreenSize = new Vector2(v.Width,GraphicsDevice.Viewport.Height);
            Utils.BlackBox = Content.Load<Texture2D>("BlackBox");

            Utils.FireballSprite = Content.Load<Texture2D>("fireball");
            Utils.IcecrystalSprite = Content.Load<Texture2D>("crystal");

            // There are exactly four frames, because each Powerup reads indices 0 to 3 of this
            // array.
            Utils.Powerup = new Texture2D[4];
            Utils.Powerup[0] = Content.Load<Texture2D>("SpriteSet/powerup-1");
            Utils.Powerup[1] = Content.Load<Texture2D>("SpriteSet/powerup-2");
            Utils.Powerup[2] = Content.Load<Texture2D>("SpriteSet/powerup-3");
            Utils.Powerup[3] = Content.Load<Texture2D>("SpriteSet/powerup-4");

            Utils.GeneralFont = Content.Load<SpriteFont>("WinnerFont");

            // Only the first mode is loaded here. Modes entered later are loaded in Update when
            // they become current.
            CurrentMode.Load(Content);
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // Allows the game to exit
            if (CurrentMode.GetType() == typeof(ExitMode))
            {
                Exit();
            }
            // The audio engine keeps ticking even while the Guide is open or the window is
            // inactive, so cues that are already playing still advance.
            SoundManager.Update();

            // While the Guide overlay is shown, mode logic is frozen, but components still update.
            if (Microsoft.Xna.Framework.GamerServices.Guide.IsVisible)
            {
                base.Update(gameTime);
                return;
            }

            if (!IsActive)
            {
                base.Update(gameTime);
                return;
            }
            // A mode asks for a transition by setting NewMode. The switch is applied here, after
            // that mode's Update has finished.
            CurrentMode.Update(gameTime);
            if (CurrentMode.NewMode != null)
            {
                // Rumble is stopped on all pads so that vibration from the old mode does not carry
                // into the new one.
                foreach (PlayerIndex p in Utils.PlayerIndices)
                {
                    GamePad.SetVibration(p, 0, 0);
                }
                CurrentMode = CurrentMode.NewMode;
                // NoLoad lets a mode be resumed without reloading its content, for example when
                // returning from pause.
                if (!CurrentMode.NoLoad)
                {
                    CurrentMode.Load(Content);
                }
                // NewMode is cleared on the incoming mode so that a stale request cannot trigger
                // another switch on the next frame.
                CurrentMode.NewMode = null;
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // Each mode chooses its own clear colour, and draws inside a single Begin/End pair.
            GraphicsDevice.Clear(CurrentMode.BackgroundColor);
            spriteBatch.Begin();
            CurrentMode.Draw(spriteBatch);
            spriteBatch.End();

            base.Draw(gameTime);
        }
    }
}
