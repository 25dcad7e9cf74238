/// <summary>Level of logging.</summary>
public enum PhotonLogLevel
{
    /// <summary>Only errors are logged.</summary>
    ErrorsOnly = 0,

    /// <summary>Errors and informational messages are logged.</summary>
    Informational = 1,

    /// <summary>Everything is logged.</summary>
    Full = 2
}
