namespace WinGuiV5.ZenlavoModel
{
    /// <summary>
    /// Column the users (domain members) list is sorted by.
    /// </summary>
    public enum UserSortTpye
    {
        name,
        email,
        tresors
    }
}
