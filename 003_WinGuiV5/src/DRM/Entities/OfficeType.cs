namespace WinGuiV5.DRM.Entities
{
    /// <summary>
    /// The Office version whose stored credential CredentialManager handles.
    /// </summary>
    public enum OfficeType
    {
        Office2013
    }
}
