/// <summary>
/// Options define how the Ownership Transfer would work for PhotonViews.
/// </summary>
/// <remarks>
/// This is essentially how much (or not at all) the current owner can decide about 
/// transfer of ownership. 
/// </remarks>
public enum OwnershipOption
{
    /// <summary>
    /// Ownership can't be transfered.
    /// </summary>
    Fixed = 0,

    /// <summary>
    /// Ownership can be taken away from the current owner silently.
    /// </summary>
    Takeover = 1,

    /// <summary>
    /// Ownership can only be transfered if the current owner agrees (passive mode).
    /// </summary>
    Request = 2
}
