namespace WinGuiV5.DRM.ZenlavoRmsLibrary.NegoEx.DataFormat
{
    /// <summary>
    /// The Kerberos checksum type field of a NegoEx checksum, read and written as a uint.
    /// </summary>
    public enum KerberosChecksumType : uint
    {
    }
}
