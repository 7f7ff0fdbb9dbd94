// Writes the XACT files that SoundManager loads (shared/XACT.md has the layout MonoGame reads):
// RangerNoise.xgs, Wave.xwb with one short silent wave, an empty Music.xwb and one sound bank per
// screen. Every cue plays the silent wave. Run: dotnet run tools/XactBanks.cs -- RangerWars/Content/Sound
#nullable disable
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

// The cues each screen's code asks of the bank in force at that moment.
var banks = new Dictionary<string, string[]>
{
    ["Logo Mode"] = new[] { "beepboop" },
    ["Title Mode"] = new[] { "TitleMusic", "MenuSelect" },
    ["Menu Mode"] = new[] { "MenuMusic", "MenuChoose", "MenuBack" },
    ["Game Mode"] = new[] { "Empty Noise", "Startup", "Squish", "OnFire", "Killingspree", "Doublekill", "Triplekill" }
        .Concat(Enumerable.Range(1, 10).Select(i => "Level" + i + "Music")).ToArray(),
    ["Finished Mode"] = new[] { "WinMusic", "Empty Noise", "Squish" },
};

var outDir = args.Length > 0 ? args[0] : ".";
Directory.CreateDirectory(outDir);
File.WriteAllBytes(Path.Combine(outDir, "RangerNoise.xgs"), GlobalSettings("Global"));
File.WriteAllBytes(Path.Combine(outDir, "Wave.xwb"), WaveBank("Wave", new byte[22050 / 10 * 2]));
File.WriteAllBytes(Path.Combine(outDir, "Music.xwb"), WaveBank("Music", null));
foreach (var bank in banks)
    File.WriteAllBytes(Path.Combine(outDir, bank.Key + ".xsb"), SoundBank("Wave", bank.Value));

static byte[] GlobalSettings(string category)
{
    var s = new MemoryStream();
    var w = new BinaryWriter(s);
    w.Write(Encoding.ASCII.GetBytes("XGSF"));
    w.Write((ushort)46); w.Write((ushort)42);
    w.Write((ushort)0); w.Write(0L); w.Write((byte)0);
    w.Write((ushort)1);                           // categories
    w.Write((ushort)0);                           // variables
    w.Write((ushort)0); w.Write((ushort)0);
    w.Write((ushort)0); w.Write((ushort)0); w.Write((ushort)0);
    w.Write(0x4D);                                // categories offset
    w.Write(0);                                   // variables offset
    for (int i = 0; i < 4; i++) w.Write(-1);
    w.Write(0x4D + 10);                           // category names offset
    w.Write(0x4D + 10 + category.Length + 1);     // variable names offset
    for (int i = 0; i < 3; i++) w.Write(-1);
    w.Write((byte)0xFF); w.Write((ushort)0); w.Write((ushort)0); w.Write((byte)0);
    w.Write((ushort)0xFFFF); w.Write((byte)0xB4); w.Write((byte)0);
    w.Write(Encoding.ASCII.GetBytes(category + "\0"));
    return s.ToArray();
}

// A wave bank held in memory; with null data it has no entries.
static byte[] WaveBank(string name, byte[] wave)
{
    int count = wave == null ? 0 : 1;
    int dataOffset = 0x88 + 24 * count;
    var s = new MemoryStream();
    var w = new BinaryWriter(s);
    w.Write(Encoding.ASCII.GetBytes("WBND"));
    w.Write(46); w.Write(44);
    w.Write(0x34); w.Write(84);
    w.Write(0x88); w.Write(24 * count);
    w.Write(0); w.Write(0);
    w.Write(0); w.Write(0);
    w.Write(dataOffset); w.Write(wave == null ? 0 : wave.Length);
    w.Write(0);                                   // flags
    w.Write(count);
    w.Write(Padded(name, 64));
    w.Write(24); w.Write(0); w.Write(0);
    if (wave != null)
    {
        w.Write(0);
        w.Write(0x810AC444);                      // PCM, mono, 22050 Hz, block align 2, 16-bit
        w.Write(0); w.Write(wave.Length);
        w.Write(0); w.Write(0);
        w.Write(wave);
    }
    return s.ToArray();
}

// Simple cues, all playing track 0 of the named wave bank through one plain sound.
static byte[] SoundBank(string waveBank, string[] cues)
{
    var names = Encoding.ASCII.GetBytes(string.Join("\0", cues) + "\0");
    int cueOffset = 0x4A + 64;
    int soundOffset = cueOffset + 5 * cues.Length;
    int namesOffset = soundOffset + 12;
    var s = new MemoryStream();
    var w = new BinaryWriter(s);
    w.Write(Encoding.ASCII.GetBytes("SDBK"));
    w.Write((ushort)46); w.Write((ushort)43);
    w.Write((ushort)0); w.Write(0L); w.Write((byte)0);
    w.Write((ushort)cues.Length);                 // simple cues
    w.Write((ushort)0);                           // complex cues
    w.Write((ushort)0); w.Write((ushort)0);
    w.Write((byte)1);                             // wave banks referenced
    w.Write((ushort)1);
    w.Write((ushort)names.Length);
    w.Write((ushort)0);
    w.Write(cueOffset);
    w.Write(-1);
    w.Write(namesOffset);
    for (int i = 0; i < 3; i++) w.Write(-1);
    w.Write(0x4A);                                // wave bank names offset
    for (int i = 0; i < 3; i++) w.Write(-1);
    w.Write(Padded(waveBank, 64));
    foreach (var cue in cues)
    {
        w.Write((byte)0);
        w.Write(soundOffset);
    }
    w.Write((byte)0); w.Write((ushort)0); w.Write((byte)0xB4); w.Write((short)0);
    w.Write((byte)0); w.Write((ushort)12); w.Write((ushort)0); w.Write((byte)0);
    w.Write(names);
    return s.ToArray();
}

static byte[] Padded(string text, int length)
{
    var bytes = new byte[length];
    Encoding.ASCII.GetBytes(text).CopyTo(bytes, 0);
    return bytes;
}
