namespace Mind_Warp
{
    /// <summary>
    /// Used to switch between the screens of the game.
    /// </summary>
    enum state
    {
        Load, Disclaimer, Title, Play, Help, SDG, Splash
    };

    /// <summary>
    /// Used to switch between the game modes before and during the game.
    /// </summary>
    enum mode
    {
        Story, Custom, Marathon
    };

    /// <summary>
    /// Used to loop the trips.
    /// </summary>
    enum trip
    {
        /// <summary>
        /// The declaration order is the cycling order, and effects come in opposing pairs, so
        /// reordering changes the sequence.
        /// </summary>
        Crawl_Left, Crawl_Right, Wave_Left, Wave_Right, Spread_Wide, Fold_Wide, Float, Bleed,
        Wave_Up, Wave_Down, Spread_Tall, Fold_Tall, Angled_Bloat, Angled_Pinch, Classic_Bloat,
        Classic_Pinch, Ripple_Out, Ripple_In, Pinwheel_Left, Pinwheel_Right
    };
}
