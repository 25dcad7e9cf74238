namespace ExitGames.Client.Photon
{
    /// <summary>
    /// Used to address groups of players when raising events.
    /// </summary>
    public enum ReceiverGroup : byte
    {
        /// <summary>
        /// Group 0 is the "others"-group.
        /// </summary>
        Others = 0,

        /// <summary>
        /// Group 1 is "all" (including this client).
        /// </summary>
        All = 1,

        /// <summary>
        /// Group 2 is the "masterclient"-group.
        /// </summary>
        MasterClient = 2
    }
}
