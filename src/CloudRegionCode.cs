/// <summary>
/// Cloud regions as optional server setting for Photon Cloud Hosting.
/// </summary>
public enum CloudRegionCode { eu = 0, us = 1, asia = 2, jp = 3, au = 5, none = 4 };
