/// <summary>Lobby types available in Photon's matchmaking system.</summary>
public enum LobbyType : byte
{
    /// <summary>Standard lobby that can give you a list of active rooms.</summary>
    Default = 0,
    
    /// <summary>SQL-Lobby supports join/create by SQL-filter.</summary>
    /// <remarks>Room might maintain well-known custom room properties as public filter options for matchmaking.</remarks>
    SqlLobby = 2,
    
    /// <summary>AsyncJoin looks for an existing room with given filter, then unsubscribes from the lobby and uses Join.
    /// If there is no fitting room, CreateRoom is called (on this lobby!) with given name and filter-values.</summary>
    /// <remarks>Room might maintain well-known custom room properties as public filter options for matchmaking.</remarks>
    AsyncRandomLobby = 3
}
