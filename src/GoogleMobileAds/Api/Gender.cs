namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The "value" of a gender attribute.
    /// </summary>
    public enum Gender {
        /// <summary>
        /// Unknown gender.
        /// </summary>
        Unknown,

        /// <summary>
        /// Male gender.
        /// </summary>
        Male,

        /// <summary>
        /// Female gender.
        /// </summary>
        Female
    };
}
