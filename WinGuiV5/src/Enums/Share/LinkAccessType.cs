namespace WinGuiV5.Enums.Share
{
    /// <summary>
    /// Whether a live link's recipients may only read or may also upload (LiveLinkState's EmailWhitelist.IsWritable).
    /// </summary>
    public enum LinkAccessType
    {
        ReadOnly,
        Writable
    }
}
