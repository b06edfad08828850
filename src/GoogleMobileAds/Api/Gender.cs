namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Denotes the gender of a user.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Listed first, so Unknown is the default (zero) value.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
