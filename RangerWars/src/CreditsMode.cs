/*
 * Credits screen. On load it stacks lines downward from the bottom of the screen: each section
 * helper takes the running vertical offset and returns it advanced. Every update then scrolls all
 * lines up by a fixed step. When no line is still visible, or any player holds A, it requests a
 * switch to the splash mode. Headings are drawn in one color and names in white, and the order of
 * calls in Load sets the order of sections on screen.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using PlatformDataLibrary;

namespace RangerWars
{
    class CreditsMode : Mode
    {
        /// <summary>
        /// Rebuilt on each Load call; Update and Draw assume Load has already run.
        /// </summary>
        List<Credit> creditList;
        /// <summary>
        /// Pixels each credit moves up per Update call, so scrolling is tied to the update rate
        /// rather than to elapsed time.
        /// </summary>
        static int scrollSpeed = 1;

        public override void Load(ContentManager content)
        {
            // The first heading's center sits on the bottom edge, so it starts half off screen and
            // scrolls in.
            float currentPosition = Utils.FullScreen.Bottom;
            SpriteFont font = content.Load<SpriteFont>("CreditFont");
            creditList = new List<Credit>();
            int halfScreenWidth = Utils.FullScreen.Center.X;
            BackgroundColor = Color.Black;
            // Each helper returns the Y of the last line it placed, and the next helper offsets
            // from that value; reordering these calls reorders the sections.
            currentPosition = addDevelopers(currentPosition, font, halfScreenWidth);
            currentPosition = addAssetTeam(currentPosition, font, halfScreenWidth);
            currentPosition = addContributers(currentPosition, font, halfScreenWidth);
            currentPosition = addPlayTest(currentPosition, font, halfScreenWidth);
            currentPosition = addBenfactor(currentPosition, font, halfScreenWidth);

        }
        private float addDevelopers(float depth, SpriteFont font, int Center)
        {
            // The opening heading goes exactly at the incoming depth with no gap, while later
            // section headings add 100.
            creditList.Add(new Credit("DEVELOPERS",font, Color.CadetBlue, new Vector2(Center, depth)));
            // depth += 50f advances the local and supplies the new value at once. If depth starts
            // at 600, the three names sit at 650, 700 and 750, and 750 is returned.
            creditList.Add(new Credit("SAM MORROW", font, Color.White, new Vector2(Center, depth+=50f)));
            creditList.Add(new Credit("PAT VELLINGTON", font, Color.White, new Vector2(Center, depth += 50f)));
            creditList.Add(new Credit("ROSE ELLA MARSH", font, Color.White, new Vector2(Center, depth += 50f)));

            
            return depth;
        }
        private float addAssetTeam(float depth, SpriteFont font, int Center)
        {
            // Headings add 100 pixels, twice the 50 used between names, which sets sections apart.
            creditList.Add(new Credit("ASSET MANAGER", font, Color.CadetBlue, new Vector2(Center, depth += 100f)));
            creditList.Add(new Credit("TOM ARDEN", font, Color.White, new Vector2(Center, depth += 50f)));
            creditList.Add(new Credit("ART LEAD", font, Color.CadetBlue, new Vector2(Center, depth += 100f)));
            creditList.Add(new Credit("LEO CORVANI", font, Color.White, new Vector2(Center, depth += 50f)));
            creditList.Add(new Credit("ART TEAM", font, Color.CadetBlue, new Vector2(Center, depth += 100f)));
            creditList.Add(new Credit("NED FALLOW", font, Color.White, new Vector2(Center, depth += 50f)));
            creditList.Add(new Credit("JAY PELLMAN", font, Color.White, new Vector2(Center, depth += 50f)));
            creditList.Add(new Credit("ORIGINAL MUSIC", font, Color.CadetBlue, new Vector2(Center, depth += 100f)));
            creditList.Add(new Credit("OWEN TRASK", font, Color.White, new Vector2(Center, depth += 50f)));
            creditList.Add(new Credit("SOUND TRACK AVAILABLE AT", font, Color.CadetBlue, new Vector2(Center, depth += 100f)));
            creditList.Add(new Credit("www.soundtrack-artist.example", font, Color.White, new Vector2(Center, depth += 50f)));
            creditList.Add(new Credit("SOUND EFFECTS", font, Color.CadetBlue, new Vector2(Center, depth += 100f)));
            creditList.Add(new Credit("ERIC DALE", font, Color.White, new Vector2(Center, depth += 50f)));
            
            return depth;
        }
        private float addContributers(float depth, SpriteFont font, int Center)
        {
            creditList.Add(new Credit("CONTRIBUTERS", font, Color.CadetBlue, new Vector2(Center, depth += 100f)));
            // makeCredit takes the same 50-pixel step as the inline additions; its result must be
            // reassigned because depth is passed by value.
            depth = makeCredit(depth, font, Center, 50, "MARK MORROW");
            depth = makeCredit(depth, font, Center, 50, "ADAM KESTREL");
            depth = makeCredit(depth, font, Center, 50, "ROY BRANNICK");
            depth = makeCredit(depth, font, Center, 50, "SAM FINCH");
            depth = makeCredit(depth, font, Center, 50, "MAY HOLLOWAY"); 
            depth = makeCredit(depth, font, Center, 50, "LUKE TEMPLE"); 
            depth = makeCredit(depth, font, Center, 50, "HUGH ASHCOMBE");
            creditList.Add(new Credit("PROJECT TOOL", font, Color.CadetBlue, new Vector2(Center, depth += 100f)));
            depth = makeCredit(depth, font, Center, 50, "GLEN WARRICK");
            return depth;
        }

        private float addPlayTest(float depth, SpriteFont font, int Center)
        {
            creditList.Add(new Credit("PLAYTEST CHAMPIONS", font, Color.CadetBlue, new Vector2(Center, depth += 100f)));
            creditList.Add(new Credit("CARL BENTLEY", font, Color.White, new Vector2(Center, depth += 50f)));
            creditList.Add(new Credit("NINA FORSYTHE", font, Color.White, new Vector2(Center, depth += 50f)));
            return depth;
        }

        private float addBenfactor(float depth, SpriteFont font, int Center)
        {
            // A 500-pixel gap sets this last section well apart, so there is a long empty stretch
            // before it scrolls in.
            creditList.Add(new Credit("SPECIAL THANKS TO OUR GENEROUS BENEFACTOR", font, Color.CadetBlue, new Vector2(Center, depth += 500f)));
            creditList.Add(new Credit("HUGH LANGSTAFF", font, Color.White, new Vector2(Center, depth += 50f)));
            return depth;
        }


        /// <summary>
        /// Adds one white line thingToAddToDepth pixels below depth and returns the new depth.
        /// </summary>
        private float makeCredit(float depth, SpriteFont font, int Center, int thingToAddToDepth, String words)
        {
            creditList.Add(new Credit(words, font, Color.White, new Vector2(Center, depth+=thingToAddToDepth)));
            return depth;
        }

        public override void Update(GameTime gameTime)
        {
            // Stays false only if every credit has passed the cutoff in Credit.Visible, which ends
            // the screen.
            bool creditsInFrame = false;
            foreach (Credit c in creditList)
            {
                // Moving before testing visibility means the check sees this frame's positions.
                c.Move(c.position.X, c.position.Y - scrollSpeed);
                if (c.Visible)
                    creditsInFrame = true;
            }

            // Tested for each controller. Every match creates a fresh SplashMode, and the last one
            // assigned is what Game1 switches to.
            foreach (PlayerIndex p in Utils.PlayerIndices)
            {
                GamePadState gs = GamePad.GetState(p);
                if (gs.IsButtonDown(Buttons.A) || !creditsInFrame)
                {

                    NewMode = new SplashMode();

                }
            }

        }


        public override void Draw(SpriteBatch spriteBatch)
        {
            // Drawn in list order; lines that are off screen are still submitted.
            foreach (Credit c in creditList)
            {
                c.Draw(spriteBatch);
            }
        }
    }
}
