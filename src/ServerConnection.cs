/// <summary>
/// An enumeration of the 3 basic Photon Cloud Server: Master server, game server and the nameserver.
/// </summary>
public enum ServerConnection
{
    /// <summary>
    /// Values are implicit from 0 in order; reordering changes them.
    /// </summary>
    MasterServer,
    GameServer,
    NameServer
}
