namespace WinGuiV5.Behaviors
{
    /// <summary>
    /// The sort arrow a column header shows (ColumnHeaderBehavior).
    /// </summary>
    public enum SortDirection
    {
        None,
        Ascending,
        Descending
    }
}
