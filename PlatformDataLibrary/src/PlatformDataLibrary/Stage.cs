/*
 * Holds one stage's collidable platforms and the names of its background and music.
 * upgradeDataObjects must be called with a ContentManager to turn each ElevatorPlatformData into
 * an ElevatorPlatform with a loaded texture; until then, elevators stay in the list as their data
 * form.
 */
using PlatformDataLibrary.Interfaces;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;
namespace PlatformDataLibrary
{
    public class Stage
    {
        public List<ICollidable> Platforms
        {
            get
            {
                return platforms;
            }
        }
        public string BackgroundName
        {
            get
            {
                return backgroundName;
            }
        }
        public string BackgroundMusic
        {
            get
            {
                return backgroundMusic;
            }
        }
        
        private List<ICollidable> platforms;
        /// <summary>
        /// These fields are public and writable, unlike the read-only properties over them, and
        /// both start null.
        /// </summary>
        public string backgroundName = null;
        public string backgroundMusic = null;
        

        public Stage()
        {
            platforms = new List<ICollidable>();
        }

        public void upgradeDataObjects(ContentManager content)
        {
            // Matches are collected first and swapped afterwards; the exact type test leaves
            // subclasses of ElevatorPlatformData in place.
            var dataPlatforms = new List<ICollidable>();
            for (int i = 0; i < platforms.Count; i++)
            {
                if (platforms[i].GetType() == typeof(ElevatorPlatformData))
                    dataPlatforms.Add(platforms[i]);
            }
            foreach (var dataPlatform in dataPlatforms)
            {
                platforms.Remove(dataPlatform);
                var elevatorData = dataPlatform as ElevatorPlatformData;
                if (elevatorData != null)
                {
                    // Loads the texture by PathToTexture through the content pipeline.
                    var texture = content.Load<Texture2D>(elevatorData.PathToTexture);
                    var elevator = new ElevatorPlatform(elevatorData, texture);
                    // Upgraded elevators go to the end of the list, so platform order changes.
                    platforms.Add(elevator);
                }
            }
        }
    }
}
