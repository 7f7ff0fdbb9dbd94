/*
 * Static wrapper around an XACT audio engine, one sound bank and two wave banks. Initialize must
 * run before any other member, and Update must be called every frame to drive the engine.
 * LoadSoundBank swaps the single active sound bank, so later cue names resolve against the new
 * one.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using PlatformDataLibrary;
using PlatformDataLibrary.Interfaces;
using Microsoft.Xna.Framework.Input;
namespace RangerWars
{
    public static class SoundManager
    {
        static AudioEngine engine;
        static SoundBank soundbank;
        static WaveBank wavebank;
        static WaveBank musicbank;
        public static void Initialize()
        {
            engine = new AudioEngine("Content\\RangerNoise.xgs");
            soundbank = new SoundBank(engine, "Content\\Logo Mode.xsb");
            wavebank = new WaveBank(engine, "Content\\Wave.xwb");
            // The four-argument WaveBank constructor opens the music bank for streaming, with
            // offset 0 and packet size 16.
            musicbank = new WaveBank(engine, "Content\\Music.xwb", 0, 16);
        }

        public static void Update()
        {
            engine.Update();
        }
        public static void LoadSoundBank(string soundBank)
        {
            // The old bank is disposed before it is replaced; the argument is a bare file stem
            // under Content, and .xsb is appended.
            soundbank.Dispose();
            soundbank = new SoundBank(engine, "Content\\" + soundBank + ".xsb");
        }
        public static void PlaySound(string soundName)
        {
            soundbank.PlayCue(soundName);
        }
        public static Cue GetSound(string soundName)
        {
            // Returns a cue that the caller plays and controls, unlike PlaySound, which fires the
            // cue at once.
            return soundbank.GetCue(soundName);
        }
    }
}
