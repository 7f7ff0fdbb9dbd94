/*
 * Shows a countdown over another mode that is drawn but never updated here, then hands control to
 * that mode. Update only advances the clock; Draw renders the wrapped mode, picks a countdown
 * stage from the clock, and after 3600 ms sets the wrapped mode as NewMode with its NoLoad flag
 * set.
 */
using PlatformDataLibrary;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace RangerWars
{
    class StartupMode : Mode
    {
        Mode internalMode;
        Texture2D countDown;
        int currentTime = 0;
        /// <summary>
        /// Source rectangles in the CountDown texture, one per stage from 0 to 3.
        /// </summary>
        Rectangle[] rectangles = new Rectangle[] { 
            new Rectangle(7, 0, 94, 119), 
            new Rectangle(133, 0, 90, 118),
            new Rectangle(266, 0, 88, 121),
            new Rectangle(385, 0, 265, 119) };

        public StartupMode(Mode internalMode)
        {
            this.internalMode = internalMode;
        }

        public override void Load(ContentManager content)
        {
            countDown = content.Load<Texture2D>("CountDown");
            SoundManager.PlaySound("Startup");
        }

        public override void Update(GameTime gameTime)
        {
            currentTime += gameTime.ElapsedGameTime.Milliseconds;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            internalMode.Draw(spriteBatch);
            DrawCountDown(spriteBatch, this.TimeToStage());
        }

        /// <summary>
        /// Each stage lasts 900 ms: 0 to 899 is stage 0, 900 to 1799 stage 1, 1800 to 2699 stage 2,
        /// and anything later stage 3. The handover happens here, so it takes effect during a Draw
        /// call.
        /// </summary>
        private int TimeToStage()
        {
            if (currentTime < 900)
                return 0;
            if (currentTime < 1800)
                return 1;
            if (currentTime < 2700)
                return 2;
            if (currentTime > 3600)
            {
                NewMode = this.internalMode;
                internalMode.NoLoad = true;
            }
            return 3;
        }

        private void DrawCountDown(SpriteBatch spriteBatch, int currentCount)
        {
            Vector2 position = Utils.ScreenSize / 2;
            Vector2 sourceSize = new Vector2(rectangles[currentCount].Width, rectangles[currentCount].Height);
            // The image grows from nothing every 900 ms: at 1350 ms stage 1 is scaled by 450 /
            // 1000 = 0.45, giving about 40 x 53 from 90 x 118.
            Vector2 size = sourceSize * ((float)(currentTime % 900) / 1000);
            // The origin is in source pixels, so the number stays centred on position as it grows.
            spriteBatch.Draw(countDown, Utils.ToRectangle(position, size), rectangles[currentCount], Color.White, 0.0f, sourceSize / 2, SpriteEffects.None, 1.0f);
        }
    }
}
