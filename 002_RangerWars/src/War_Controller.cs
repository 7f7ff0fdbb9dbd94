using System;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;
using PlatformDataLibrary;

namespace RangerWars
{
    public enum Button { Start, A, B, X, Y, Back};
    public enum Direction { Left, Right, Up, Down};
    public class ButtonPressEventArgs : EventArgs
    {
        public Button Button;
        public PlayerIndex PI;
        public bool Handled;
        public ButtonPressEventArgs(Button Button, PlayerIndex PI)
        {
            this.Button = Button;
            this.PI = PI;
        }
    }
    public class DirectionalEventArgs : EventArgs
    {
        public Direction Direction;
        public PlayerIndex PI;
        public DirectionalEventArgs(Direction direction, PlayerIndex PI)
        {
            Direction = direction;
            this.PI = PI;
        }
    }
    public class MenuController : Controller
    {
        #region Delegates
        public delegate void ButtonPressDelegate(ButtonPressEventArgs e, object sender);
        public delegate void DirectionalDelegate(DirectionalEventArgs e, object sender);
        public event ButtonPressDelegate ButtonPressEvent;
        public event DirectionalDelegate DirectionalEvent;
        #endregion Delegates

        #region constructors
        public MenuController()
            : base()
        {
        }
        #endregion constructors

        public override void ParseGamePadState(GamePadState gamepadState, PlayerIndex playerIndex)
        {

            GamePadState currentState = gamepadState;

            // Directionals
            if (currentState.DPad.Left == ButtonState.Pressed && previousGamePadState[playerIndex].DPad.Left != ButtonState.Pressed)
            {
                FireDirectionalEvent(Direction.Left, playerIndex);
            }
            if (currentState.DPad.Right == ButtonState.Pressed && previousGamePadState[playerIndex].DPad.Right != ButtonState.Pressed)
            {
                FireDirectionalEvent(Direction.Right, playerIndex);
            }
            if (currentState.DPad.Up == ButtonState.Pressed && previousGamePadState[playerIndex].DPad.Up != ButtonState.Pressed)
            {
                FireDirectionalEvent(Direction.Up, playerIndex);
            }
            if (currentState.DPad.Down == ButtonState.Pressed && previousGamePadState[playerIndex].DPad.Down != ButtonState.Pressed)
            {
                FireDirectionalEvent(Direction.Down, playerIndex);
            }
            //buttons
            if (currentState.Buttons.A == ButtonState.Pressed && previousGamePadState[playerIndex].Buttons.A != ButtonState.Pressed)
            {
                FireButtonPressEvent(Button.A, playerIndex);
            }
            if (currentState.Buttons.B == ButtonState.Pressed && previousGamePadState[playerIndex].Buttons.B != ButtonState.Pressed)
            {
                FireButtonPressEvent(Button.B, playerIndex);
            }
            if (currentState.Buttons.X == ButtonState.Pressed && previousGamePadState[playerIndex].Buttons.X != ButtonState.Pressed)
            {
                FireButtonPressEvent(Button.X, playerIndex);
            }
            if (currentState.Buttons.Y == ButtonState.Pressed && previousGamePadState[playerIndex].Buttons.Y != ButtonState.Pressed)
            {
                FireButtonPressEvent(Button.Y, playerIndex);
            }
            if (currentState.Buttons.Start == ButtonState.Pressed && previousGamePadState[playerIndex].Buttons.Start != ButtonState.Pressed)
            {
                FireButtonPressEvent(Button.Start, playerIndex);
            }
            if (currentState.Buttons.Back == ButtonState.Pressed && previousGamePadState[playerIndex].Buttons.Back != ButtonState.Pressed)
            {
                FireButtonPressEvent(Button.Back, playerIndex);
            }

        }

        private void FireDirectionalEvent(Direction direction, PlayerIndex playerIndex)
        {
            // Raises the event without a null check, so a handler must be subscribed before the
            // first input arrives. MenuMode subscribes in its constructor.
            DirectionalEvent(new DirectionalEventArgs(direction, playerIndex), this);
            
        }

        private void FireButtonPressEvent(Button newButton, PlayerIndex playerIndex)
        {
            // Every handler gets the same args object. That is how a handler setting Handled stops
            // the handlers subscribed after it.
            ButtonPressEvent(new ButtonPressEventArgs(newButton, playerIndex), this);
        }
    }
}
