namespace WinGuiV5.ViewModel
{
    /// <summary>Represents an OS type that can access a tresor.</summary>
    public enum AccessOsTypes
    {
        /// <summary>Represents an OS type that can access a tresor.</summary>
        Windows = 0,
        /// <summary>
        /// Unknown is last at 4, so any new OS value inserted before it shifts its number.
        /// </summary>
        Linux = 1,
        Mac = 2,
        Android = 3,
        Unknown = 4,
    }
}
