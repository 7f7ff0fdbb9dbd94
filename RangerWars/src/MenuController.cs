/*
 * Turns raw gamepad state for players one to four into menu events. Each Update first polls every
 * pad and keeps the prior snapshot. It then raises DirectionalEvent when the left stick leaves the
 * centre past 0.5, and ButtonPressEvent when a button goes from pressed to released. Each check is
 * skipped while its event has no subscriber, and both read the snapshot taken by that poll.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace RangerWars {
	public enum Direction { Left, Right, Up, Down, None };
	public enum Button {
		Start, Back, X, Y, A, B, RightShoulder, LeftShoulder,
		None
	};
	public class DirectionalEventArgs 
	{
		public Direction Direction;
		public DirectionalEventArgs(Direction direction) {
			this.Direction = direction;
		}
	}
	
	public class ButtonPressEventArgs {
		public Button Button;
		/// <summary>
		/// Starts false and is not read within this class.
		/// </summary>
		public bool Handled { get; set; }
		public PlayerIndex PI;
		
		public ButtonPressEventArgs(Button button, PlayerIndex playerIndex) {
			this.Button = button;
            this.PI = playerIndex;
			this.Handled = false;
		}
	}

	public class MenuController 
	{
		public delegate void DirectionalDelegate(DirectionalEventArgs e, Object sender);
		public event DirectionalDelegate DirectionalEvent;
		/// <summary>
		/// One wrapper per pad, fixed at four, each holding current and previous state plus the
		/// stick's neutral latch.
		/// </summary>
		List<GamePadStateWrapper> controllerStates;
		public delegate void ButtonPressDelegate(ButtonPressEventArgs e, Object sender);
		public event ButtonPressDelegate ButtonPressEvent;

		public MenuController() 
		{
			controllerStates = new List<GamePadStateWrapper>();
			controllerStates.Add(new GamePadStateWrapper(PlayerIndex.One));
			controllerStates.Add(new GamePadStateWrapper(PlayerIndex.Two));
			controllerStates.Add(new GamePadStateWrapper(PlayerIndex.Three));
			controllerStates.Add(new GamePadStateWrapper(PlayerIndex.Four));
		}
		public void Update(GameTime gameTime) 
		{
			pollControllers();
			checkForDirectionalEvent(controllerStates);
			checkForButtonPressEvent(controllerStates);
		}

		private void checkForButtonPressEvent(List<GamePadStateWrapper> controllerStates)
		{
			if (ButtonPressEvent != null)
			{			
				foreach (GamePadStateWrapper gps in controllerStates) 
				{
					GamePadState current = gps.Wrappee;
                    checkButton(current.Buttons.Start,
						gps.PreviousState.Buttons.Start, Button.Start, gps.PlayerIndex);
					checkButton(current.Buttons.Back,
						gps.PreviousState.Buttons.Back, Button.Back, gps.PlayerIndex);
					checkButton(current.Buttons.B,
						gps.PreviousState.Buttons.B, Button.B, gps.PlayerIndex);
					checkButton(current.Buttons.X,
						gps.PreviousState.Buttons.X, Button.X, gps.PlayerIndex);
					checkButton(current.Buttons.Y,
						gps.PreviousState.Buttons.Y, Button.Y, gps.PlayerIndex);
					checkButton(current.Buttons.A,
						gps.PreviousState.Buttons.A, Button.A, gps.PlayerIndex);
					checkButton(current.Buttons.LeftShoulder,
						gps.PreviousState.Buttons.LeftShoulder, Button.LeftShoulder, gps.PlayerIndex);
					checkButton(current.Buttons.RightShoulder,
						gps.PreviousState.Buttons.RightShoulder, Button.RightShoulder, gps.PlayerIndex);
				}
			}
		}
		private void checkButton(ButtonState buttonState, ButtonState previousButtonState, Button button, PlayerIndex playerIndex)
		{
			// Fires on the release edge; frames where the button is held or was already released
			// raise nothing.
			if (buttonState == ButtonState.Released  
				&& previousButtonState != buttonState)
			{
				ButtonPressEvent(new ButtonPressEventArgs(button, playerIndex), this);
			}
		}

		private void checkForDirectionalEvent(List<GamePadStateWrapper> controllerStates) 
		{
			if (DirectionalEvent != null) 
			{
				foreach (GamePadStateWrapper gs in controllerStates) 
				{
					// Checks run in the order Up, Down, Right, Left, so a diagonal such as X 0.7,
					// Y 0.7 reports Up. Neutral is cleared after any event, so holding the stick
					// sends one event per push.
					if (gs.Wrappee.ThumbSticks.Left.Y > 0.5 
						&& gs.Neutral) 
					{
						DirectionalEvent (
							new DirectionalEventArgs(Direction.Up), this);
						gs.Neutral = false;
					} else if (gs.Wrappee.ThumbSticks.Left.Y < -0.5
						&& gs.Neutral) 
					{
						DirectionalEvent (
							new DirectionalEventArgs(Direction.Down), this);
						gs.Neutral = false;
					} else if (gs.Wrappee.ThumbSticks.Left.X > 0.5
						&& gs.Neutral) 
					{
						DirectionalEvent (
							new DirectionalEventArgs(Direction.Right), this);
						gs.Neutral = false;
					} else if (gs.Wrappee.ThumbSticks.Left.X < -0.5
						&& gs.Neutral) 
					{
						DirectionalEvent (
							new DirectionalEventArgs(Direction.Left), this);
						gs.Neutral = false;
					} else if (gs.Wrappee.ThumbSticks.Left.X > -0.5
						&& gs.Wrappee.ThumbSticks.Left.X < 0.5
						&& gs.Wrappee.ThumbSticks.Left.Y > -0.5
						&& gs.Wrappee.ThumbSticks.Left.Y < 0.5) 
					{
						// Re-arms when both axes are strictly inside ±0.5; an axis at exactly 0.5
						// neither fires nor re-arms.
						gs.Neutral = true;
					}
				}
			}
		}

		private void pollControllers() 
		{
			foreach (GamePadStateWrapper gs in controllerStates) 
			{
				gs.Update();
			}
		}
	}

	
	/// <summary>
	/// Keeps each pad's current and previous state so that button edges can be found.
	/// </summary>
	public class GamePadStateWrapper 
	{
		public bool Neutral;
		public GamePadState Wrappee;
		public PlayerIndex PlayerIndex;
		public GamePadState PreviousState;

		public GamePadStateWrapper(PlayerIndex playerIndex) 
		{
			Wrappee = GamePad.GetState(playerIndex);
			// Previous starts equal to current, so the first Update has a baseline to compare
			// against.
			PreviousState = Wrappee;
			Neutral = true;
			PlayerIndex = playerIndex;
		}	

		internal void Update() 
		{
			// The copy must come before reading the new state, or both fields would hold the same
			// snapshot and no edge would be seen.
			PreviousState = Wrappee;
			Wrappee = GamePad.GetState(PlayerIndex);
		}
	}
}
