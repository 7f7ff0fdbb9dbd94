// Launcher for a machine without a gamepad: the real game, played from the keyboard through two
// virtual pads (README lists the keys).
namespace RangerWars.GamePadStandIn
{
    static class Program
    {
        static void Main(string[] args)
        {
            using (Game1 game = new Game1())
            {
                game.Components.Add(new KeyboardPads(game));
                game.Run();
            }
        }
    }
}
