/*
 * Timed referee that adds up elapsed game time toward a limit in milliseconds. Once the limit is
 * reached, it declares the highest-scoring player the winner. It also draws a countdown in minutes
 * and seconds over a timer box. Load must run before Draw because the font and texture come from
 * it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using PlatformDataLibrary;
using PlatformDataLibrary.Interfaces;

namespace RangerWars
{
    class TimeReferee : Referee
    {
        SpriteFont font;
        Vector2 position;
        public Texture2D timeBox;
        /// <summary>
        /// Milliseconds accumulated since this referee began updating, starting at zero.
        /// </summary>
        double elapsedTime;
        double totalRunningGameTime;
        public TimeReferee(double timeAmountMilliseconds, bool[] logInStatus, string stageName) : base(logInStatus, stageName)
        {
            totalRunningGameTime = timeAmountMilliseconds;
            // Anchors the countdown text horizontally centered and 50 pixels below the top of the
            // screen.
            position = new Vector2(Utils.FullScreen.Center.X, Utils.FullScreen.Top+50);
        }

        internal override void Update(GameTime gameTime, GameWorld World)
        {
            CheckForGameState(gameTime, World);
        }
        private void CheckForGameState(GameTime gameTime, GameWorld World)
        {
            elapsedTime += gameTime.ElapsedGameTime.TotalMilliseconds;
            PlayerActor winnerSoFar = null;
            int highestScore = 0;
            // Before the limit is reached, winnerSoFar stays null, and null is what DeclareWinner
            // receives on that update.
            if (elapsedTime >= totalRunningGameTime)
                foreach (IActor currentActor in World.Actors)
                {
                    PlayerActor p = currentActor as PlayerActor;
                    if (p != null)
                        if (p.Score >= highestScore)
                        {
                            winnerSoFar = p;
                            highestScore = p.Score;
                        }
                }
            World.DeclareWinner(winnerSoFar);
        }
        public override void Draw(SpriteBatch sb)
        {
            // The box is drawn 47 pixels right of and 20 pixels below the text position, with its
            // origin at (68, 32), so it is placed by its center.
            sb.Draw
                (
                timeBox,
                new Rectangle((int)position.X + 47, (int)position.Y + 20, 137, 64),
                new Rectangle(0, 0, 137, 64),
                 Color.White,
                0,
                new Vector2(137 / 2, 32),
                SpriteEffects.None,
                 0f
                );

            // Whole seconds left, truncated. For 125,400 ms this gives 125, shown as 2:05; the
            // extra zero is added because 125 % 60 is 5, which is under 10.
            int remainingSeconds = (int)((totalRunningGameTime - elapsedTime) / 1000);
                if (remainingSeconds % 60 > 9)
                    sb.DrawString(font, (remainingSeconds / 60) + ":" + remainingSeconds % 60, position, Color.Black);
                else
                    sb.DrawString(font, (remainingSeconds / 60) + ":0" + remainingSeconds % 60, position, Color.Black);
        }

        internal override void Load(ContentManager content)
        {
            timeBox = content.Load<Texture2D>("timerBox");
            // Both assets are loaded here rather than in the constructor, so Draw depends on this
            // call.
            font = content.Load<SpriteFont>("TimerFont");
        }

        internal override PlayerStatsUI GetStatsUI(PlayerActor Player)
        {
            return new TimePlayerStatsUI(Player);
        }

        internal override void StartState(PlayerActor playerActor)
        {
            playerActor.Score = 0;
        }
    }
}
