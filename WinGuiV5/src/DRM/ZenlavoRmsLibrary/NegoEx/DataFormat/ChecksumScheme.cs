namespace WinGuiV5.DRM.ZenlavoRmsLibrary.NegoEx.DataFormat
{
    /// <summary>
    /// The checksum scheme field of a NegoEx checksum, read and written as a uint.
    /// </summary>
    public enum ChecksumScheme : uint
    {
    }
}
