/*
 * Draws per-player status in a strip along the top of the screen. The abstract base holds the
 * player and draws nothing; the stock variant lays out one quarter-width panel per player index
 * and draws either a row of life icons or one icon with a count; the time and death-match variants
 * inherit the empty Draw.
 */
using PlatformDataLibrary;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IDrawable = PlatformDataLibrary.IDrawable;

namespace RangerWars
{
    public abstract class PlayerStatsUI : IDrawable
    {
        protected PlayerActor player;

        public PlayerStatsUI(PlayerActor player)
        {
            this.player = player;
        }
        #region IDrawable Members

        public virtual void Draw(SpriteBatch sb)
        {
        }

        #endregion

        #region IWorldObject Members

        /// <summary>
        /// Always true, and the setter ignores its value.
        /// </summary>
        public bool Visible
        {
            get { return true; }
            set
            {
            }
        }

        #endregion
    }

    public class StockPlayerStatsUI : PlayerStatsUI
    {

        Vector2 position;
        Vector2 size;
        Vector2 LifeStatSize;
        Vector2 LifePadding;
        Vector2 Padding = new Vector2(Utils.ScreenSize.X * 0.06f, Utils.ScreenSize.Y * 0.05f);
        Texture2D Life;

        bool visible = false;

        public StockPlayerStatsUI(PlayerActor Actor)
            : base(Actor)
        {
            Initialize(Actor);
        }

        private void Initialize(PlayerActor Actor)
        {
            var playerIndex = (int)Actor.PlayerIndex;
            this.Life = Actor.lifeicon;
            // Each player gets a quarter of the screen width by index, so PlayerIndex.Three, value
            // 2, starts at half the width plus the 6% padding.
            position = new Vector2((Utils.ScreenSize.X / 4)*playerIndex + Padding.X, Padding.Y);
            size = new Vector2(Utils.ScreenSize.X / 4 - Padding.X, Utils.ScreenSize.Y / 21);
            // An icon is a sixth of the panel width, and the gap between icons is a sixth of an
            // icon.
            LifeStatSize = new Vector2(size.X / 6, size.Y);
            LifePadding = new Vector2(LifeStatSize.X / 6, 0);
            visible = true;
        }

        #region IWorldObject Members

        /// <summary>
        /// Hides the base property rather than overriding it, so reads through a PlayerStatsUI or
        /// IDrawable reference get the base value, true.
        /// </summary>
        public new bool Visible
        {
            get
            {
                return visible;
            }
            set { visible = value; }
        }

        #endregion

        public override void Draw(SpriteBatch sb)
        {
            // Up to five lives draw as a row, each step one icon plus one gap; above five one icon
            // is followed by text, so Stock 7 shows the icon and "x 7"; zero or negative stock
            // draws nothing.
            if (player.Stock <= 5)
            {
                for (var i = 0; i < player.Stock; i++)
                {
                    sb.Draw(Life, Utils.ToRectangle(new Vector2(position.X + i * (LifeStatSize.X + LifePadding.X), position.Y), LifeStatSize), Color.White);
                }
            }
            else
            {
                sb.Draw(Life, Utils.ToRectangle(position, LifeStatSize), Color.White);
                sb.DrawString(Utils.GeneralFont, "x " + player.Stock, new Vector2(position.X + LifeStatSize.X + LifePadding.X, position.Y), Color.Black);
            }
        }
    }

    public class TimePlayerStatsUI : PlayerStatsUI
    {
        public TimePlayerStatsUI(PlayerActor Player)
            : base(Player)
        {
        }
    }

    public class DeathMatchPlayerStatsUI : PlayerStatsUI
    {
        public DeathMatchPlayerStatsUI(PlayerActor Player)
            : base(Player)
        {
        }
    }
}
