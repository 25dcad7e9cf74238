/// <summary>
/// Level of connection in Photon. Affects the available API Methods and where messages are sent to.
/// </summary>
public enum ConnectionState
{
    /// <summary>Default is 'Disconnected' == Not connected to Photon. This is the default value of PhotonNetwork.connectionState</summary>
    Disconnected = 0,        
    
    /// <summary>The client tries to connect and will either end in 'connected' or 'timeout'.</summary>
    Connecting = 1,                

    /// <summary>The client is connected to a Photon Server and may send commands.</summary>
    Connected = 2,                    

    /// <summary>The client is connected to a Photon Server and currently disconnects.</summary>
    Disconnecting = 3,         

    /// <summary>The client was aborting the connection and initializes the fresh start of a new one.</summary>
    InitializingApplication = 4
}
