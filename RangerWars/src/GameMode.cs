/*
 * Runs a match as a mode that owns the world, renderer and controller, and picks the next mode
 * through NewMode. The first update does no gameplay: it plays a sound and hands over to a startup
 * mode built on this instance. Later updates start the music and step the world. They switch to a
 * finished mode once the world has a victor. They switch to a pause mode on a fresh Start press,
 * or when a pad that was present at world creation disconnects.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using PlatformDataLibrary;
using PlatformDataLibrary.Interfaces;

namespace RangerWars
{
    class GameMode: Mode
    {
        GameWorld World;
        GameRenderer Renderer;
        GameController Controller;
        bool _firstUpdate = true;
        /// <summary>
        /// True when Start was held on any pad at the last check, so holding the button pauses only
        /// once per press.
        /// </summary>
        bool startDown;

        public GameMode(Referee referee)
        {
            World = new GameWorld(referee);
            Renderer = new GameRenderer();
            Controller = new GameController();
            startDown = false;
        }

        public override void Draw(SpriteBatch sb)
        {
            Renderer.RenderWorld(sb, World);
        }

        public override void Load(ContentManager content)
        {
            SoundManager.LoadSoundBank("Game Mode");
            World.LoadAssets(content);
        }

        public override void Update(GameTime gameTime)
        {
            if (_firstUpdate)
            {
                _firstUpdate = false;
                SoundManager.PlaySound("Empty Noise");
                NewMode = new StartupMode(this);
            }
            else
            {
                World.startMusic();
                Controller.UpdateWorld(gameTime, World);

                if (World.Victor != null)
                {
                    NewMode = new FinishedMode(this, World.Victor, getPlayers(World));
                    CleanUpBehaviors();
                }
                // Pause detection still runs on the frame a victor is found, and a pause mode
                // found then replaces the finished mode in NewMode.
                PauseMode pauseMode = DetectPause(this);
                if (pauseMode != null) NewMode = pauseMode;
            }
        }
        private void CleanUpBehaviors(){
            foreach(IActor actor in World.Actors)
                foreach(IBehavior behavior in actor.BehaviorController){
                    if(behavior is IExpiringBehavior) (behavior as IExpiringBehavior).Deactivate();
                }
        }
        public List<PlayerActor> getPlayers(GameWorld w)
        {
            List<PlayerActor> players = new List<PlayerActor>();
            foreach (IActor actor in World.Actors)
            {
                if (actor is PlayerActor)
                {
                    players.Add(actor as PlayerActor);
                }
            }
            return players;
        }
        PauseMode DetectPause(GameMode gameMode)
        {
            bool foundPauseEvent = false;
            foreach (PlayerIndex index in Utils.PlayerIndices)
            {
                GamePadState state = GamePad.GetState(index);
                // A pause opens only if no Start was held at the previous check. For example, with
                // Start held on two pads, the first frame returns a pause for the first pad. Later
                // frames find the presses, keep startDown true and return nothing.
                if (!startDown && state.Buttons.Start == ButtonState.Pressed)
                {
                    startDown = true;
                    return new PauseMode(gameMode, index, getPlayers(World));
                }
                else if (state.Buttons.Start == ButtonState.Pressed)
                {
                    foundPauseEvent = true;
                }
            }
            startDown = foundPauseEvent;

            // Only pads connected when the world was built are checked. Losing one opens a pause
            // for that pad and sets startDown, just as a Start press would.
            foreach (PlayerIndex index in World.connectedControllers)
            {
                GamePadState state = GamePad.GetState(index);
                if (!state.IsConnected)
                {
                    startDown = true;
                    return new PauseMode(gameMode, index, getPlayers(World));
                }
            }
            return null;
        }

    }
}
