// Stand-in for a gamepad (a device): one virtual SDL game controller inside the game's process.
// MonoGame sees it as a connected pad (the first attached is PlayerIndex.One) with the buttons and
// left stick set here.
using System;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace RangerWars.GamePadStandIn
{
    public class VirtualGamePad
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct VirtualJoystickDesc
        {
            public ushort Version, Type, Axes, Buttons, Hats, VendorId, ProductId, Padding;
            public uint ButtonMask, AxisMask;
            public IntPtr Name, UserData, Update, SetPlayerIndex, Rumble, RumbleTriggers, SetLed, SendEffect;
        }

        private delegate int AttachVirtualEx(ref VirtualJoystickDesc desc);
        private delegate IntPtr Open(int deviceIndex);
        private delegate int IntFromHandle(IntPtr joystick);
        private delegate int IntFromInt(int value);
        private delegate int NoArgs();
        private delegate int SetButtonValue(IntPtr joystick, int button, byte value);
        private delegate int SetAxisValue(IntPtr joystick, int axis, short value);

        // SDL's game controller button numbers.
        private static readonly Buttons[] sdlButtons =
        {
            Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.Back, Buttons.BigButton, Buttons.Start,
            Buttons.LeftStick, Buttons.RightStick, Buttons.LeftShoulder, Buttons.RightShoulder,
            Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight
        };

        private readonly IntPtr joystick;

        /// <summary>
        /// Needs SDL started by MonoGame, so call it once the Game has been constructed; the game
        /// sees the pad from its next frame.
        /// </summary>
        public VirtualGamePad(string name)
        {
            var desc = new VirtualJoystickDesc
            {
                Version = 1, Type = 1, Axes = 6, Buttons = (ushort)sdlButtons.Length,
                Name = Marshal.StringToHGlobalAnsi(name)
            };
            int index = Function<AttachVirtualEx>("SDL_JoystickAttachVirtualEx")(ref desc);
            if (index < 0)
                throw new InvalidOperationException("SDL could not attach a virtual pad");
            joystick = Function<Open>("SDL_JoystickOpen")(index);
        }

        public void SetButton(Buttons button, bool down)
        {
            Function<SetButtonValue>("SDL_JoystickSetVirtualButton")(joystick, Array.IndexOf(sdlButtons, button), (byte)(down ? 1 : 0));
        }

        /// <summary>
        /// As MonoGame reads it: X right and Y up, each -1 to 1.
        /// </summary>
        public void SetLeftStick(Vector2 stick)
        {
            var setAxis = Function<SetAxisValue>("SDL_JoystickSetVirtualAxis");
            setAxis(joystick, 0, (short)(MathHelper.Clamp(stick.X, -1, 1) * short.MaxValue));
            setAxis(joystick, 1, (short)(MathHelper.Clamp(-stick.Y, -1, 1) * short.MaxValue));
        }

        /// <summary>
        /// Unplugs the pad.
        /// </summary>
        public void Detach()
        {
            int id = Function<IntFromHandle>("SDL_JoystickInstanceID")(joystick);
            int count = Function<NoArgs>("SDL_NumJoysticks")();
            for (int i = 0; i < count; i++)
                if (Function<IntFromInt>("SDL_JoystickGetDeviceInstanceID")(i) == id)
                    Function<IntFromInt>("SDL_JoystickDetachVirtual")(i);
        }

        private static T Function<T>(string name) where T : Delegate
        {
            // The SDL library that MonoGame loaded, so that the pads live in the same SDL.
            var sdl = (IntPtr)typeof(Game).Assembly.GetType("Sdl").GetField("NativeLibrary").GetValue(null);
            return Marshal.GetDelegateForFunctionPointer<T>(NativeLibrary.GetExport(sdl, name));
        }
    }
}
