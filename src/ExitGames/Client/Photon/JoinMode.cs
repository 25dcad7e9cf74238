namespace ExitGames.Client.Photon
{
    /// <summary>A room can be joined in different ways. Set the room's JoinMode accordingly.</summary>
    public enum JoinMode : byte
    {
        /// <summary>Default: Just join the room if it's open (joinable) and not full. If not, the join fails.</summary>
        Default = 0,

        /// <summary>If the room doesn't exist, it will be created. This allows all players to call join, no matter if they are the first or not.</summary>
        CreateIfNotExists = 1,

        /// <summary>The player will (re)join the Room. If the player was on the player list before, it's simply set back to 'active'.</summary>
        JoinOrRejoin = 2,

        /// <summary>
        /// Join the game only if a player with this name was in it before. This player will be placed
        /// back in the Room's player list.
        /// </summary>
        RejoinOnly = 3
    }
}
