namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Represents the different border colors of a passwordbox
    /// </summary>
    public enum PasswordBoxStateColors
    {
        /// <summary>
        /// Represents the normal border color
        /// </summary>
        None,

        /// <summary>
        /// Represents a bad password
        /// </summary>
        Red,

        /// <summary>
        /// Represents an acceptable password, but needs confirmation.
        /// </summary>
        Orange,

        /// <summary>
        /// Represents an acceptable password
        /// </summary>
        Green,
    }
}
