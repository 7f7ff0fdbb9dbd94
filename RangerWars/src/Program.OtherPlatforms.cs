namespace RangerWars
{
#if !(WINDOWS || XBOX)
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            // Disposing the game when Run returns frees its graphics and content.
            using (Game1 game = new Game1())
            {
                game.Run();
            }
        }
    }
#endif
}
