/*
 * Gathers the game's shared tuning values, loaded assets and small helpers in one static class.
 * Several physics values are given per meter and multiplied by PixelMeterConversion, and the
 * sprite and font fields stay null until outside code assigns them. The helpers convert per-second
 * velocity to a per-tick step, turn a collision direction into a movement-block flag, merge bump
 * offsets, map player slots to color names and draw centered text. ExtensionMethods adds a
 * purchase-privilege check on a player index.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using PlatformDataLibrary.Interfaces;
using System.Collections.Generic;
using System.Linq;
namespace PlatformDataLibrary
{
    public static class Utils
    {
        #region General declarations

        public static int TimeToRumbleOnKill = 250;

        public static float PixelMeterConversion = 25;
        /// <summary>
        /// Works out to 10.8 × 25 = 270 in pixel units.
        /// </summary>
        public static float Gravity = (float)10.8 * PixelMeterConversion;
        public static float TerminalVelocity = 1000 * PixelMeterConversion;

        public static float ControllerNeutralZone = .15f;

        public static Vector2 ScreenSize;

        public static Random Rand = new Random();

        #endregion

        /// <summary>
        /// The casts truncate toward zero, so (3.7, -1.2) becomes x 3 and y -1.
        /// </summary>
        public static Rectangle ToRectangle(this Vector2 position, Vector2 size)
        {
            return new Rectangle((int)position.X, (int)position.Y, (int)size.X, (int)size.Y);
        }

        /// <summary>
        /// Empty until ScreenSize is assigned.
        /// </summary>
        public static Rectangle FullScreen
        {
            get { return new Rectangle(0, 0, (int) ScreenSize.X, (int) ScreenSize.Y); }
        }

        /// <summary>
        /// Components under 0.005 in magnitude snap to zero, so (0.004, -0.3) becomes (0, -0.3);
        /// Vector2 is a struct, so the caller's vector is unchanged.
        /// </summary>
        public static Vector2 Truncate(Vector2 truncVector)
        {
            if(Math.Abs(truncVector.X) < .005)
            {
                truncVector.X = 0;
            }
            if (Math.Abs(truncVector.Y) < .005)
            {
                truncVector.Y = 0;
            }
            return (truncVector);
        }
        #region Fireball

        public static Texture2D BlackBox;
        public static Texture2D FireballSprite;
        public static int FireballSpeed = 600;
        public static Vector2 FireballSize = new Vector2(7, 7);
        #endregion

        #region IceCrystal

        public static Texture2D IcecrystalSprite;
        public static int IcecrystalSpeed = 600;
        public static Vector2 IcecrystalSize = new Vector2(21, 24);
        public static int numCrystals = 6;
        #endregion

        #region Powerups
        public static Texture2D[] Powerup;
        #endregion

        #region StaticFonts
        public static SpriteFont GeneralFont;
        #endregion

        #region Ranger Physics
        public static Vector2 RangerSize = new Vector2(25,33);

        public static float HitBoxReduction = 6;
        public static float JumpThroughThreshold = 3;
        public static int CorpseTimeout = 2500;
        public static float CorpseBounceFactor = (float)-165.3; 
        public static float MaximumJumpTime = .4f;
        public static float AirImpulse = .6f;
        /// <summary>
        /// Twice the ranger width: 50 pixels.
        /// </summary>
        public static float NullZoneConstant = (RangerSize.X * 2);
        public static float RangerTerminalHorizontalSpeed = 10 * PixelMeterConversion;
        public static float RangerHorizontalAccel = 25 * PixelMeterConversion;
        public static float FireWarningDistance = 400;
        public static float FireKillDistance = 1600;
        public static int outOfScreenTimeLimit = 3000;

        #endregion

        #region StunnedLikeABitchPhysics
        public static float WhatTheFlyingFuckSpeedX = 1000;
        /// <summary>
        /// Negative Y points up on screen, as with CorpseBounceFactor.
        /// </summary>
        public static float WhatTheFlyingFuckSpeedY = -200;
        public static float StunnedLikeABitchSpeedX = 200;
        public static float StunnedLikeABitchSpeedY = -300;
        public static int StunnedLikeABitchTime = 10000;//10 seconds
        public static Vector2 StunAdditionSize = new Vector2(8, 7);
        #endregion
        
        
        /// <summary>
        /// Scales per-second velocity by elapsed milliseconds over 1000; for example, (250, 0) over
        /// 16 ms gives (4, 0).
        /// </summary>
        public static Vector2 ToTickVelocity(this Vector2 vector2, GameTime gameTime)
        {
            return new Vector2(vector2.X*(gameTime.ElapsedGameTime.Milliseconds/(float) 1000), vector2.Y*(gameTime.ElapsedGameTime.Milliseconds/(float) 1000));
        }

        /// <summary>
        /// Only ever sets a flag to true, and writes through the indexer, so a missing key is added
        /// rather than throwing.
        /// </summary>
        public static void SetDirectionFlag(Dictionary<string, bool> dictionary, Collision.Direction direction)
        {
            switch (direction)
            {
                case Collision.Direction.Up:
                    dictionary["NoUp"] = true;
                    break;
                case Collision.Direction.Down:
                    dictionary["NoDown"] = true;
                    break;
                case Collision.Direction.Left:
                    dictionary["NoLeft"] = true;
                    break;
                case Collision.Direction.Right:
                    dictionary["NoRight"] = true;
                    break;
                default:
                    break;
            }
        }

        public static Vector2 RandomReasonableLocation()
        {
            // Next's upper bound is exclusive, so X falls in 100..699 and Y in 100..499.
            return new Vector2(Rand.Next(100, 700), Rand.Next(100, 500));
        }

        /// <summary>
        /// Valid only for 0 to 3, matching the four entries of PlayerIndices; any other value
        /// throws.
        /// </summary>
        public static string IndexToColor(int i)
        {
            switch (i)
            {
                case 0: return "Blue";
                case 1: return "Red";
                case 2: return "Yellow";
                case 3: return "Green";
                default:
                    throw new Exception("COLOR FAIL NOOBS");
            }
        }

        public static PlayerIndex[] PlayerIndices = new PlayerIndex[4]
                                                        {
                                                            PlayerIndex.One, 
                                                            PlayerIndex.Two, 
                                                            PlayerIndex.Three, 
                                                            PlayerIndex.Four
                                                        };

        /// <summary>
        /// On each axis, two pushes in the same direction are not summed: the larger one is kept,
        /// so 3 and 5 give 5. Opposite pushes add, so 3 and -5 give -2. A zero on either side
        /// passes the other value through.
        /// </summary>
        public static Vector2 BumpAdjust(Vector2 Add, Vector2 Initial)
        {
            var horAdjust = new Vector2(Add.X + Initial.X, 0);
            var vertAdjust = new Vector2(0, Add.Y + Initial.Y);
            if (horAdjust.Length() > Math.Abs(Add.X) && horAdjust.Length() > Math.Abs(Initial.X))
            {
                horAdjust.X = Math.Max(Math.Abs(Add.X), Math.Abs(Initial.X));
                // Both inputs share a sign when this runs, so Add's sign is the result's sign.
                if (Add.X < 0)
                    horAdjust.X = horAdjust.X*-1;
            }
            if (vertAdjust.Length() > Math.Abs(Add.Y) && vertAdjust.Length() > Math.Abs(Initial.Y))
            {
                vertAdjust.Y = Math.Max(Math.Abs(Add.Y), Math.Abs(Initial.Y));
                if (Add.Y < 0)
                    vertAdjust.Y = vertAdjust.Y * -1;
            }
            return horAdjust + vertAdjust;
        }

        /// <summary>
        /// Same sign keeps the larger magnitude, so -2 and -6 give -6; opposite signs give 0.
        /// </summary>
        private static float EqualizeBump(float Add, float Initial)
        {
            if(SameSign(Add, Initial))
            {
                if(Add > 0)
                {
                    return Math.Max(Add, Initial);
                }
                else
                {
                    return Math.Min(Add, Initial);
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Zero counts as positive, so 0 and -1 are treated as differing in sign.
        /// </summary>
        private static bool SameSign(float Add, float Initial)
        {
            if (Add >= 0 && Initial >= 0)
                return true;
            if (Add < 0 && Initial < 0)
                return true;
            return false;
        }

        /// <summary>
        /// Exact runtime type match; subclasses of typeToTest do not count.
        /// </summary>
        public static bool containsType <T>(IEnumerable<T> list, Type typeToTest)
        {
            foreach (var item in list)
            {
                if (item.GetType() == typeToTest)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Each line of multi-line text is centered horizontally and stacked downward from
        /// centerPosition, while single-line text is centered on both axes.
        /// </summary>
        public static void DrawCenterJustifiedText(SpriteBatch sb, SpriteFont font, string text, Vector2 centerPosition, Color color)
        {
            if(text.Contains('\n'))
            {
                var lines = text.Split('\n');
                foreach (var line in lines)
                {
                    var sizeString = font.MeasureString(line);
                    sb.DrawString(font, line, centerPosition, color, 0, new Vector2(sizeString.X / 2, 0), 1, SpriteEffects.None, 0);
                    centerPosition += new Vector2(0, sizeString.Y);
                }
            }
            else
                sb.DrawString(font, text, centerPosition, color, 0, font.MeasureString(text) / 2, 1, SpriteEffects.None, 0);
        }
    }

    public static class ExtensionMethods
    {
        /// <summary>
        /// True only when a gamer is signed in on that slot and is allowed to purchase content.
        /// </summary>
        public static bool CanBuyGame(this PlayerIndex p)
        {
            var signedInGamer = Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[p];
            return !(signedInGamer == null || !signedInGamer.Privileges.AllowPurchaseContent);
        }
    }
}
