namespace WinGuiV5.Converters
{
    /// <summary>
    /// A bool that can also be unset (e.g. a sort direction before the first click).
    /// </summary>
    public enum TriBool
    {
        Undefined,
        True,
        False
    }
}
