/*
 * A horizontally scrolled list of text choices for the menus. ScrollLeft and ScrollRight move a
 * wrapping index and raise MenuNodeChanged with the new index, which DependantMenuNode listens to.
 * Draw shows the selected entry in an active or inactive colour, taking the font and colours from
 * MenuMode's statics unless a font was given. MenuNodeWithPictures also draws a picture for the
 * entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using PlatformDataLibrary;
using PlatformDataLibrary.Interfaces;

namespace RangerWars
{
    public class ChangedEventArgs
    {
        /// <summary>
        /// The selected index after the scroll.
        /// </summary>
        public int Index;
        public ChangedEventArgs(int index)
        {
            this.Index = index;
        }
    }
    public class MenuNode : PlatformDataLibrary.IDrawable, IWorldObject
    {

        #region Data
        private bool active;
        public Vector2 position;
        /// <summary>
        /// The list is held by reference, so DependantMenuNode can swap in another node's list.
        /// </summary>
        internal List<string> values;
        internal int currentIndex;
        private SpriteFont font;
        private bool splash;
        public delegate void ChangedEvent(ChangedEventArgs e, object sender);
        public event ChangedEvent MenuNodeChanged;
        #endregion Data

        #region Properties
        internal bool Active
        {
            get { return active; }
            set
            {
                active = value;
            }
        }
        #endregion Properties

        #region Constructors
        /// <summary>
        /// Without a font the node draws with MenuMode.font and its colours, which are set only
        /// once MenuMode.Load has run.
        /// </summary>
        public MenuNode(Vector2 position, List<string> values)
        {
            this.position = position;
            this.values = values;
            currentIndex = 0;
            splash = false;
        }
        /// <summary>
        /// With its own font the node draws in blue when active and black otherwise.
        /// </summary>
        public MenuNode(Vector2 position, List<string> values, SpriteFont font)
        {
            this.position = position;
            this.values = values;
            currentIndex = 0;
            this.font = font;
            splash = true;
        }
        #endregion Constructors

        #region Methods
        /// <summary>
        /// Wraps past the last entry to 0, and fires the event even when the index did not move, as
        /// with a single entry.
        /// </summary>
        internal void ScrollRight()
        {
            currentIndex++;
            if (currentIndex >= values.Count)
            {
                currentIndex = 0;
            }
            FireChangedEvent();
        }

        private void FireChangedEvent()
        {
            // Listeners are optional, and nothing is raised when none has subscribed.
            if (this.MenuNodeChanged != null)
            {
                MenuNodeChanged(new ChangedEventArgs(currentIndex), this); ;
            }
        }

        /// <summary>
        /// Wraps from 0 to the last entry; with 3 entries, 0 becomes 2.
        /// </summary>
        internal void ScrollLeft()
        {
            currentIndex--;
            if (currentIndex < 0)
            {
                currentIndex = values.Count - 1;
            }
            FireChangedEvent();
        }
        #endregion Methods

        #region Inherited Methods
        /// <summary>
        /// Always visible, and the setter ignores its value.
        /// </summary>
        public bool Visible
        {
            get { return true; }
            set { }
        }

        public virtual void Draw(SpriteBatch sb)
        {
            if (splash)
            {
                if (active)
                {
                    sb.DrawString(font, values[currentIndex], position, Color.Blue);    
                }
                else
                {
                    sb.DrawString(font, values[currentIndex], position, Color.Black);
                }
            }
            else
            {
                if (active)
                {
                    sb.DrawString(MenuMode.font, values[currentIndex], position, MenuMode.ActiveColor);
                }
                else
                {
                    sb.DrawString(MenuMode.font, values[currentIndex], position, MenuMode.InactiveColor);
                }
            }
        }
        #endregion Inherited Methods
    }

    class MenuNodeWithPictures : MenuNode
    {
        /// <summary>
        /// Holds one picture per entry, indexed like values, so there must be at least as many
        /// pictures as entries.
        /// </summary>
        public List<Texture2D> picValues;
        public MenuNodeWithPictures(Vector2 position, List<string> values, List<Texture2D> pictures)
            : base(position, values)
        {
            picValues = pictures;
        }

        public override void Draw(SpriteBatch sb)
        {
            base.Draw(sb);
            // The picture is drawn at a fixed spot, whatever the node's position.
            sb.Draw(picValues[currentIndex], new Vector2(300, 290), Color.White);
        }
    }
}
