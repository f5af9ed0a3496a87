namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Denotes a user's gender.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// The user's gender is unknown.
        /// </summary>
        Unknown,

        /// <summary>
        /// The user's gender is male.
        /// </summary>
        Male,

        /// <summary>
        /// The user's gender is female.
        /// </summary>
        Female
    }
}
