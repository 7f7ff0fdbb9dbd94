/*
 * Lives-based referee. Each player starts with the configured stock, loses one each time a respawn
 * is requested, and may respawn only while stock stays above zero. On each update it looks for a
 * lone player with stock left and declares that player the winner.
 */
using Microsoft.Xna.Framework;
using PlatformDataLibrary;
using PlatformDataLibrary.Interfaces;
using Microsoft.Xna.Framework.Content;

namespace RangerWars
{
    class StockReferee:Referee
    {
        int stock;
        public StockReferee(int startingLives, bool[] logInStatus, string stageName)
            : base(logInStatus, stageName)
        {
            stock = startingLives;
        }
        internal override void Update(GameTime gameTime, GameWorld World)
        {
            CheckForGameOverState(World);
        }

        private void CheckForGameOverState(GameWorld World)
        {
            // Holds the first player found with stock remaining; finding a second one returns
            // early, so the match goes on.
            PlayerActor livingPlayer = null;
            foreach (IActor currentActor in World.Actors)
            {
                PlayerActor p = currentActor as PlayerActor;
                if (p != null)
                    if (p.Stock > 0)
                        if (livingPlayer == null)
                        {
                            livingPlayer = p;
                            continue;
                        }
                        else
                            return;
            }
            // Reached when zero or one player has stock left; with none, livingPlayer is null.
            World.DeclareWinner(livingPlayer);
        }

        internal override void Load(ContentManager content)
        {
        }

        internal override PlayerStatsUI GetStatsUI(PlayerActor Player)
        {
            return new StockPlayerStatsUI(Player);
        }

        internal override bool CanRespawn(PlayerActor playerActor)
        {
            // The decrement happens on every call, so asking to respawn uses up a life. Stock 3
            // becomes 2 and the respawn is allowed, while stock 1 becomes 0 and it is refused.
            playerActor.Stock = playerActor.Stock - 1;
            return playerActor.Stock > 0;
        }

        internal override void StartState(PlayerActor playerActor)
        {
            // Resets both stock and score.
            playerActor.Stock = stock;
            playerActor.Score = 0;
        }
    }
}
