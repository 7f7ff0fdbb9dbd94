/*
 * Animates one player on the results screen according to its finishing place, using milliseconds
 * summed across Act calls. The constructor turns place and player count into a timeline. Last
 * place falls first, and each higher place starts a second later. Each player lands, rises to its
 * own row and shows stats, then is squished as the player one place above lands on it; first place
 * jumps instead. Act also sets the CanEnd flag that the results mode reads.
 */
using System;
using PlatformDataLibrary.Interfaces;
using Microsoft.Xna.Framework;
using PlatformDataLibrary;

namespace RangerWars
{
    public class FinishedBehavior : IBehavior
    {
        int playerCount;
        int place;

        /// <summary>
        /// Row Y values 100 apart, indexed directly by place, so slot 0 is not read for places from
        /// 1 upward.
        /// </summary>
        static Vector2[] positions = new Vector2[] { Vector2.Zero, new Vector2(200, 150), new Vector2(200, 250),
            new Vector2(200, 350), new Vector2(200, 450) };
        int fallStart;
        int fallEnd;
        int bounceFinish;
        int death;
        int currentTimeMili;

        float fallSpeed;
        float riseSpeed;

        bool died;

        public FinishedBehavior(int place, int playerCount)
        {
            this.playerCount = playerCount;
            this.place = place;
            
            currentTimeMili = 0;
            // Example with 4 players, place 2: it falls from 2000 to 2500 ms, bounces until 2800,
            // and is squished at 3400, which equals place 1's fallEnd.
            fallStart = (playerCount - place) * 1000;
            fallEnd =  place * 100 + fallStart + 300;
            bounceFinish = fallEnd + 300;
            death = (playerCount +1 - place) * 1000 + (place - 1) * 100 + 300;
            
            // Over the 300 ms bounce the sprite rises by 100 - RangerSize.Y, so it ends at
            // positions[place].Y because rows are 100 apart.
            riseSpeed = (100 - Utils.RangerSize.Y)/(bounceFinish - fallEnd);
            // Distance from the start Y of -RangerSize.Y to the landing Y. Last place lands on its
            // own row; the others stand on the next row down.
            fallSpeed = (Utils.RangerSize.Y + (place == playerCount ? positions[place].Y : positions[place + 1].Y - Utils.RangerSize.Y))
                /(fallEnd - fallStart);
        }

        /// <summary>
        /// Always reports active and ignores assignments, so the behavior never switches itself
        /// off.
        /// </summary>
        public bool Active
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        public void Act(IActor actor, GameTime gt)
        {
            currentTimeMili += gt.ElapsedGameTime.Milliseconds;
            // Phases are tested latest first, so one handler runs per frame; before fallStart the
            // player is not moved.
            if(currentTimeMili > death)
            {
                die(actor as PlayerActor, gt);
            }
            else if (currentTimeMili > bounceFinish)
            {
                finishBounce(actor as PlayerActor, gt);
            }
            else if(currentTimeMili > fallEnd)
            {
                bounce(actor as PlayerActor, gt);
            }
            else if (currentTimeMili > fallStart)
            {
                startFall(actor as PlayerActor, gt);
            }

            // First place may end the screen at once; every other place waits 5000 ms.
            if (currentTimeMili > 5000 || place == 1)
            {
                actor.Flags["CanEnd"] = true;
            }
        }

        private void finishBounce(PlayerActor playerActor, GameTime gt)
        {
            if (place != 1)
            {
                playerActor.Flags["Stats"] = true;
            }
        }

        private void bounce(PlayerActor playerActor, GameTime gt)
        {
            playerActor.CurrentAnimation = playerActor.Animations["Stand"];
            if (place == playerCount)
            {
                return;
            }
            int bouncyTimers = currentTimeMili - fallEnd;
            playerActor.Position = new Vector2(200, positions[place + 1].Y - Utils.RangerSize.Y - bouncyTimers * riseSpeed);
        }

        private void die(PlayerActor playerActor, GameTime gt)
        {
            if (place != 1)
            {
                playerActor.CurrentAnimation = playerActor.Animations["Squish"];
                // Plays the squish sound once, not on every frame after death.
                if (!died)
                {
                    SoundManager.PlaySound("Squish");
                }
                died = true;
            }
            else
            {
                playerActor.CurrentAnimation = playerActor.Animations["Jump"];
                playerActor.Flags["Stats"] = true;
            }
        }

        private void startFall(PlayerActor playerActor, GameTime gt)
        {
            int gravTimer = currentTimeMili - fallStart;
            playerActor.CurrentAnimation = playerActor.Animations["Fall"];
            playerActor.Position = new Vector2(200, gravTimer * fallSpeed - Utils.RangerSize.Y);
        }
    }
}
