namespace Mind_Warp
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            // Disposing of the game frees its graphics resources after Run returns.
            using (Game1 game = new Game1())
            {
                game.Run();
            }
        }
    }
}
