/*
 * Shows a full-screen logo that fades in, holds and fades out while a sound cue plays once, then
 * switches to SplashMode; pressing Start stops the cue immediately and switches early. Load must
 * run before Update, because Update uses the controller and cue that Load creates. Each Update
 * feeds the controller before advancing the fade clock.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using PlatformDataLibrary;

namespace RangerWars
{
    class LogoMode : Mode
    {
        Texture2D logo;
        int elapsedTime = 0;
        float opacity;
        bool playedSound;
        MenuController MenuController;
        Cue currentSound;

        /// <summary>
        /// Millisecond marks: fade-in runs until fadeIn, fade-out starts after fadeOut, and the
        /// switch happens after nextModeStart; fadeRate is the milliseconds per unit of opacity.
        /// </summary>
        static int fadeIn = 2000;
        static int fadeOut = 5000;
        static int nextModeStart = 6500;

        static float fadeRate = 1000.0f;

        public override void Load(ContentManager content)
        {
            logo = content.Load<Texture2D>("syvavik");
            SoundManager.LoadSoundBank("Logo Mode");
            playedSound = false;
            MenuController = new MenuController();
            MenuController.ButtonPressEvent += new MenuController.ButtonPressDelegate(MenuController_ButtonPressEvent);
            BackgroundColor = Color.Black;
            currentSound = SoundManager.GetSound("beepboop");
        }

        void MenuController_ButtonPressEvent(ButtonPressEventArgs e, object sender)
        {
            switch (e.Button)
            {
                case Button.Start:
                    currentSound.Stop(AudioStopOptions.Immediate);
                    this.NewMode = new SplashMode();
                    break;
            }
        }

        public override void Update(GameTime gameTime)
        {
            MenuController.Update(gameTime);
            // playedSound keeps the cue from starting again after it finishes.
            if (!currentSound.IsPlaying && !playedSound)
            {
                currentSound.Play();
                playedSound = true;
            }
            elapsedTime += gameTime.ElapsedGameTime.Milliseconds;
            // At 500 ms opacity is 0.5, at 5500 ms it is 1 - 500 / 1000 = 0.5, and at 6000 ms it
            // is 0; between fadeIn and fadeOut it keeps the last fade-in value.
            if (elapsedTime < fadeIn)
            {
                opacity = elapsedTime / fadeRate;
            }
            else if (elapsedTime > fadeOut)
                opacity = 1 - (elapsedTime - fadeOut) / fadeRate;
            if (elapsedTime > nextModeStart)
                this.NewMode = new SplashMode();
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(logo, Utils.FullScreen, Color.White * opacity);
        }
    }
}
