/// <summary>The way a room was entered, used internally.</summary>
internal enum JoinType
{
    /// <summary>
    /// Records how the local client entered the room.
    /// </summary>
    CreateGame = 0,
    JoinGame = 1,
    JoinRandomGame = 2,
    JoinOrCreateOnDemand = 3
}
