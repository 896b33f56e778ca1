namespace WinGuiV5.Controls
{
    /// <summary>
    /// The side of a coach popup its arrow points from.
    /// </summary>
    public enum PopupArrowDirection
    {
        Left,
        Top,
        Right,
        Bottom
    }
}
