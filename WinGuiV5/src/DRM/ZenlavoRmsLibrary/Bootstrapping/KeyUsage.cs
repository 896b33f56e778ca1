namespace WinGuiV5.DRM.ZenlavoRmsLibrary.Bootstrapping
{
    /// <summary>
    /// A Kerberos key usage number; CryptoHelper derives the usage keys from it.
    /// </summary>
    public enum KeyUsage : uint
    {
    }
}
