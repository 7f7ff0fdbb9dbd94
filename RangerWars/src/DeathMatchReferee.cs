/*
 * Kill-target referee. On each update it scans the world's actors and declares any player whose
 * score equals the configured kill count as the winner. It resets every player's score to zero at
 * the start.
 */
using Microsoft.Xna.Framework;
using PlatformDataLibrary;
using PlatformDataLibrary.Interfaces;

namespace RangerWars
{
    class DeathMatchReferee:Referee
    {
        private int kills;
        public DeathMatchReferee(int numKills, bool[] logInStatus, string stageName) : base(logInStatus, stageName)
        {
            kills = numKills;
        }

        internal override void Update(GameTime gameTime, GameWorld World)
        {
            CheckForGameState(gameTime, World);
        }
        private void CheckForGameState(GameTime gameTime, GameWorld World)
        {
            // Every matching player is passed to DeclareWinner in actor order, so two players
            // reaching the count in the same frame are both declared.
            foreach (IActor currentActor in World.Actors)
            {
                PlayerActor p = currentActor as PlayerActor;
                if (p!=null)
                    if (p.Score == kills)
                        World.DeclareWinner(p);
            }
        }

        internal override PlayerStatsUI GetStatsUI(PlayerActor Player)
        {
            // The HUD for this rule set is built for each player from the actor passed in.
            return new DeathMatchPlayerStatsUI(Player);
        }

        internal override void StartState(PlayerActor playerActor)
        {
            playerActor.Score = 0;
        }
    }
}
