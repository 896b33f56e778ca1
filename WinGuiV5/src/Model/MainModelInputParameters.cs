namespace WinGuiV5.Model
{
    /// <summary>
    /// Adds flags on top of the current-user parameters that tell how the main screen was reached.
    /// </summary>
    class MainModelInputParameters : CurrentUserInputParameters
    {
        public bool FromVerification { get; set; }

        /// <summary>
        /// True if the user reaches this model after Registration
        /// </summary>
        public bool FromRegister { get; set; }
    }
}
