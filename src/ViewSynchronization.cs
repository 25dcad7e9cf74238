/// <summary>
/// Defines how the Photon Transform View will synchronize the GameObjects Transform values (incl. Translation, Rotation, Scale).
/// </summary>
/// <remarks>
/// This is specific to the Photon Transform View, which offers synchronisation of the parent's Transform component.
/// </remarks>
public enum ViewSynchronization
{
    /// <summary>
    /// Values are implicit in declared order; Off is 0, the default.
    /// </summary>
    Off,                    
    ReliableDeltaCompressed,
    Unreliable,
    UnreliableOnChange,
}
