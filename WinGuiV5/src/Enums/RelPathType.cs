namespace WinGuiV5.Enums
{
    /// <summary>
    /// What a live link's relative path points at.
    /// </summary>
    public enum RelPathType
    {
        File,
        Directory,
        Tresor
    }
}
