namespace WinGuiV5.ZenlavoModel
{
    /// <summary>
    /// How the tresor list is sorted and grouped (GlobalData.SortMode); name is the default.
    /// </summary>
    public enum SortType
    {
        name,
        type,
        owner,
        synced
    }
}
