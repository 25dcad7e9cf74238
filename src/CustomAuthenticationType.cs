/// <summary>
/// In case of Custom Authentication these values define which service should be used.
/// </summary>
public enum CustomAuthenticationType : byte
{
    Custom = 0,
    Steam = 1,
    Facebook = 2,
    /// <summary>
    /// None is 255, kept clear of the service values.
    /// </summary>
    None = byte.MaxValue
}
