using System;


/// <summary>
/// Flag set defining regions when connecting to Photon Cloud.
/// </summary>
[Flags]
public enum CloudRegionFlag
{
    /// <summary>
    /// Powers of two let regions combine; eu | us is 3.
    /// </summary>
    eu = 1,
    us = 2,
    asia = 4,
    jp = 8,
    au = 16
}
