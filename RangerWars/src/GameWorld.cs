/*
 * Holds a match's state: a master actor list, plus drawable and collidable lists that share
 * objects with it, along with the referee, victor and music cue. LoadAssets must run before play.
 * It adds the stage, then the referee, then one player per logged-in slot, then a powerup spawner,
 * so later drawables render above earlier ones. Music starts lazily on the first startMusic call,
 * using the name taken from the stage.
 */
using System.Collections.Generic;
using PlatformDataLibrary;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using PlatformDataLibrary.Interfaces;
using IDrawable = PlatformDataLibrary.IDrawable;

namespace RangerWars
{
    public class GameWorld: IWorld
    {
        List<IActor> actors;

        public Referee Referee;
        List<IDrawable> worldDrawables;
        List<ICollidable> collidables;
        /// <summary>
        /// Stays null until DeclareWinner sets it; the mode checks it on each update to end the
        /// match.
        /// </summary>
        public PlayerActor Victor;

        public List<IActor> Actors { get { return this.actors; } }
        public List<IDrawable> WorldDrawables { get { return this.worldDrawables; } }
        public List<ICollidable> WorldCollidables { get { return this.collidables; } }
        public Texture2D Background;
        public Cue backgroundMusic;
        private bool musicNotStarted = true;
        public bool gameStartCue = false;
        private string bgName;

        /// <summary>
        /// Filled once in the constructor, so pads plugged in later are never added.
        /// </summary>
        public List<PlayerIndex> connectedControllers;
        public Texture2D foreground;
        public bool JonsLevel;

        public GameWorld(Referee referee)
        {
            Victor = null;
            this.Referee = referee;
            actors = new List<IActor>();
            worldDrawables = new List<IDrawable>();
            collidables = new List<ICollidable>();
            connectedControllers = pollControllerConectivity();
            JonsLevel = false;
        }

        private List<PlayerIndex> pollControllerConectivity()
        {
            List<PlayerIndex> result = new List<PlayerIndex>();
            foreach (PlayerIndex c in Utils.PlayerIndices)
            {
                if (GamePad.GetState(c).IsConnected)
                {
                    result.Add(c);
                }
            }
            return result;
        }

        internal void LoadAssets(ContentManager content)
        {
            // LoadStage must run first because it sets the music name and the background. The
            // referee is added before the players, so players and their stats displays draw above
            // it.
            LoadStage(content, this.Referee.StageName);
            LoadReferee(content);
            LoadPlayers(content);
            // The spawner goes only into the actor list, so it behaves each frame but is neither
            // drawn nor collided with here.
            PowerupSpawner spawner = new PowerupSpawner();
            actors.Add(spawner);
        }

        private void LoadReferee(ContentManager content)
        {
            Referee.Load(content);
            worldDrawables.Add(Referee);
        }

        private void LoadPlayers(ContentManager content)
        {
            int i = 0;
            // i follows the slot position, counting skipped slots too. For example, slots [false,
            // true] give one player with index 1 and that slot's color.
            foreach (bool b in Referee.LogInStatus)
            {
                if (b)
                {
                    var thePlayer = new PlayerActor(LoadAnimations(Utils.IndexToColor(i), content), (PlayerIndex)i, Referee, content.Load<Texture2D>("SpriteSet/head_" + Utils.IndexToColor(i)));

                    actors.Add(thePlayer);
                    worldDrawables.Add(thePlayer);
                    collidables.Add(thePlayer);

                    // Each stats display is added right after its player, so it draws above that
                    // player.
                    worldDrawables.Add(Referee.GetStatsUI(thePlayer));
                }
                i += 1;
            }

        }

        private Dictionary<string, Animation> LoadAnimations(string Color, ContentManager content)
        {
            // Each call builds a fresh dictionary keyed by state name. Moving animations use 75
            // per frame, and single-frame poses use 1000.
            var animations = new Dictionary<string, Animation>();

            Animation runAnimation = new Animation();
            runAnimation.Add(new Frame(content.Load<Texture2D>("SpriteSet/" + Color + "_Run_Frame0"), 75));
            runAnimation.Add(new Frame(content.Load<Texture2D>("SpriteSet/" + Color + "_Run_Frame1"), 75));
            runAnimation.Add(new Frame(content.Load<Texture2D>("SpriteSet/" + Color + "_Run_Frame2"), 75));
            runAnimation.Add(new Frame(content.Load<Texture2D>("SpriteSet/" + Color + "_Run_Frame3"), 75));
            runAnimation.Add(new Frame(content.Load<Texture2D>("SpriteSet/" + Color + "_Run_Frame4"), 75));
            runAnimation.Add(new Frame(content.Load<Texture2D>("SpriteSet/" + Color + "_Run_Frame5"), 75));
            animations.Add("Walk", runAnimation);

            Animation standAnimation = new Animation();
            // Standing reuses the first run frame as one long frame.
            standAnimation.Add(new Frame(content.Load<Texture2D>("SpriteSet/" + Color + "_Run_Frame0"), 1000));
            animations.Add("Stand", standAnimation);

            Animation jumpAnimation = new Animation();
            jumpAnimation.Add(new Frame(content.Load<Texture2D>("SpriteSet/" + Color + "_Jumping"), 1000));
            animations.Add("Jump", jumpAnimation);

            Animation squashAnimation = new Animation();
            squashAnimation.Add(new Frame(content.Load<Texture2D>("SpriteSet/" + Color + "_Squashed"), 1000));
            animations.Add("Squish", squashAnimation);

            Animation quickTurnAnimation = new Animation();
            quickTurnAnimation.Add(new Frame(content.Load<Texture2D>("SpriteSet/" + Color + "_Quickturn"), 1000));
            animations.Add("Skid", quickTurnAnimation);

            Animation burnAnimation = new Animation();
            // Loads frames f1 to f14; unlike the other animations, these are shared by every
            // color.
            for (int i = 1; i < 15; i++)
            {
                burnAnimation.Add(new Frame(content.Load<Texture2D>("SpriteSet/f" + i), 75));
            }
            animations.Add("Burn", burnAnimation);

            Animation stunAnimation = new Animation();
            stunAnimation.Add(new Frame(content.Load<Texture2D>("SpriteSet/" + Color + "_Stun_1"), 75));
            stunAnimation.Add(new Frame(content.Load<Texture2D>("SpriteSet/" + Color + "_Stun_2"), 75));
            animations.Add("Stun", stunAnimation);

            Animation fallingAnimation = new Animation();
            fallingAnimation.Add(new Frame(content.Load<Texture2D>("SpriteSet/" + Color + "_Falling"), 1000));
            animations.Add("Fall", fallingAnimation);

            return animations;
        }

        void LoadStage(ContentManager content, string stageName)
        {
            Stage stage = content.Load<Stage>(stageName);
            stage.upgradeDataObjects(content);
            this.bgName = stage.BackgroundMusic;
            // Only drawable platforms are drawn. Only drawable elevators also get a move behavior
            // and join the actor list, so that they update each frame.
            foreach (ICollidable platform in stage.Platforms)
            {
                if (platform is IDrawable)
                {
                    this.WorldDrawables.Add((IDrawable)platform);
                    if (platform is ElevatorPlatform)
                    {
                        (platform as ElevatorPlatform).BehaviorController.Add(new Behavior.PlatformMoveBehavior());
                        this.actors.Add(platform as ElevatorPlatform);
                    }
                }
            }
            // Every platform, drawable or not, is collidable.
            this.collidables.AddRange(stage.Platforms);
            Background = content.Load<Texture2D>(stage.BackgroundName);
            // The foreground is loaded for every stage, though the renderer draws it only for one
            // music cue.
            foreground = content.Load<Texture2D>("mc_level_foreground");
        }

        internal void DeclareWinner(PlayerActor winner)
        {
            Victor = winner;
        }

        internal void startMusic()
        {
            // The flag lets this be called on every update while the cue is fetched and played
            // only once per world.
            if (musicNotStarted)
            {
                musicNotStarted = false;
                backgroundMusic = SoundManager.GetSound(bgName);
                backgroundMusic.Play();
            }
        }
    }
}
