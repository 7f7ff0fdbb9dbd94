/*
 * Maps a kill-streak announcement value to a named sound cue played through SoundManager; only
 * KillingSpree, Doublekill and Triplekill produce a sound.
 */
using Microsoft.Xna.Framework.Audio;
using PlatformDataLibrary;
namespace RangerWars
{
    static class Announcer
    {
        public static void Announce(Announcements announcement)
        {
            switch (announcement)
            {
                case Announcements.KillingSpree:
                    // Cue names must exist in whichever sound bank SoundManager currently has
                    // loaded, since PlayCue looks them up there.
                    SoundManager.PlaySound("Killingspree");
                    break;
                case Announcements.Doublekill:
                    SoundManager.PlaySound("Doublekill");
                    break;
                case Announcements.Triplekill:
                    SoundManager.PlaySound("Triplekill");
                    break;
                // Rampage, Massacre and any other value play nothing.
                case Announcements.Rampage:
                    break;
                case Announcements.Massacre:
                    break;
                default:
                    break;
            }
        }
    }
}
