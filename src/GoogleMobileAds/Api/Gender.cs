namespace GoogleMobileAds.Api
{
    // Gender options supplied for ad targeting purposes.
    public enum Gender
    {
        /// <summary>
        /// Unknown is the first value, so default(Gender) means no gender was given.
        /// </summary>
        Unknown,
        Male,
        Female,
    }
}
