namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Defines the possible feature limits used by staircase views and logic
    /// </summary>
    public enum FeatureLimitType
    {
        /// <summary>
        /// The following types classify which our-side limitation/monetization 
        /// a currently hit restriction applies to.
        /// </summary>
        TresorLimit,
    }
}
