// Stand-in for the gamepads of two players: each frame copies the keyboard into two virtual pads.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace RangerWars.GamePadStandIn
{
    public class KeyboardPads : GameComponent
    {
        // Per pad: stick left, right, up, down, then the buttons A, B, Start, Back.
        private static readonly Keys[][] keyMaps =
        {
            new[] { Keys.A, Keys.D, Keys.W, Keys.S, Keys.F, Keys.G, Keys.Enter, Keys.Tab },
            new[] { Keys.Left, Keys.Right, Keys.Up, Keys.Down, Keys.L, Keys.K, Keys.P, Keys.O },
        };
        private static readonly Buttons[] buttons = { Buttons.A, Buttons.B, Buttons.Start, Buttons.Back };

        private readonly VirtualGamePad[] pads;

        public KeyboardPads(Game game) : base(game)
        {
            pads = new[] { new VirtualGamePad("Keyboard pad 1"), new VirtualGamePad("Keyboard pad 2") };
        }

        public override void Update(GameTime gameTime)
        {
            var keyboard = Keyboard.GetState();
            for (int p = 0; p < pads.Length; p++)
            {
                var keys = keyMaps[p];
                var stick = new Vector2(
                    (keyboard.IsKeyDown(keys[1]) ? 1 : 0) - (keyboard.IsKeyDown(keys[0]) ? 1 : 0),
                    (keyboard.IsKeyDown(keys[2]) ? 1 : 0) - (keyboard.IsKeyDown(keys[3]) ? 1 : 0));
                pads[p].SetLeftStick(stick);
                for (int b = 0; b < buttons.Length; b++)
                    pads[p].SetButton(buttons[b], keyboard.IsKeyDown(keys[4 + b]));
            }
            base.Update(gameTime);
        }
    }
}
