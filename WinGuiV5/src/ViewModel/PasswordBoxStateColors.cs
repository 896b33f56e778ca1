namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Enums for icons to define colors by icon and text.
    /// </summary>
    public enum PasswordBoxStateColors
    {
        /// <summary>
        /// None is 0 and the default.
        /// </summary>
        None,
        Orange,
        Gray,
        Green,
        Red
    }
}
