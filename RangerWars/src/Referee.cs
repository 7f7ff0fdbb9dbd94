using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PlatformDataLibrary;
using PlatformDataLibrary.Interfaces;
using Microsoft.Xna.Framework.Content;
using IDrawable = PlatformDataLibrary.IDrawable;

namespace RangerWars
{
    /// <summary>
    /// This is the base for the match rule sets. Each subclass decides when a winner is declared
    /// and which HUD each player gets.
    /// </summary>
    public abstract class Referee:IDrawable
    {
        /// <summary>
        /// This holds one entry per controller, showing which players joined the match.
        /// </summary>
        public bool[] LogInStatus;
        /// <summary>
        /// Updates Referee for current state.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        /// <param name="World">The World needed to have access to look at the world.</param>
        abstract internal void Update(GameTime gameTime, GameWorld World);

        /// <summary>
        /// Creates HUD depending on Referee State
        /// </summary>
        /// <param name="Player">Player data for HUD construction.</param>
        /// <returns></returns>
        abstract internal PlayerStatsUI GetStatsUI(PlayerActor Player);

        /// <summary>
        /// Referees immediately take a look at players to see how they should start
        /// </summary>
        /// <param name="playerActor">PlayerActor to look at</param>
        abstract internal void StartState(PlayerActor playerActor);


        /// <summary>
        /// Referee Constructor
        /// </summary>
        /// <param name="logInStatus">Log In Status</param>
        public Referee(bool[] logInStatus, string stageName)
        {
            StageName = stageName;
            LogInStatus = logInStatus;
        }

        #region Implementation of IDrawable
        /// <summary>
        /// Determines whether or not to trigger referee's drawing method
        /// </summary>
        public bool Visible
        {
            get { return true; }
            set { }
        }
        /// <param name="sb">The spritebatch referees use to draw with.</param>
        public virtual void Draw(SpriteBatch sb) { }

        #endregion

        internal virtual void Load(ContentManager content)
        {
        }

        /// <summary>
        /// By default a dead player always respawns. The stock rules override this to use up lives.
        /// </summary>
        internal virtual bool CanRespawn(PlayerActor playerActor)
        {
            return true;
        }

        #region Implementation of IWorldObject
        public virtual string StageName
        {
            get; set;
        }
        #endregion

    }
}
