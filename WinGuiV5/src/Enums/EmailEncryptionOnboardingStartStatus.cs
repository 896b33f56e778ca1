namespace WinGuiV5.Enums
{
    /// <summary>
    /// Where the e-mail encryption onboarding that the desktop client starts in the Outlook add-in
    /// stands (GlobalData keeps it; OutlookService and FeatureLinkService move it on). NotNeeded
    /// is 0, the default.
    /// </summary>
    public enum EmailEncryptionOnboardingStartStatus
    {
        NotNeeded,
        Sent,
        Acknowledged,
        Aborted
    }
}
