namespace ExitGames.Client.Photon
{
    using System;

    /// <summary>
    /// Used to define type of properties which should be considered in GetCustomProperties.
    /// </summary>
    [Flags]
    public enum PropertyTypeFlag : byte
    {
        None = 0x00,
        Game = 0x01,
        Actor = 0x02,
        /// <summary>
        /// GameAndActor is 0x03 and selects both property kinds.
        /// </summary>
        GameAndActor = Game | Actor
    }
}
