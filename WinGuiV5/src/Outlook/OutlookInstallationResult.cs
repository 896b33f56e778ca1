/*
 * Lists the outcomes of an Outlook installation check, from fully installed, through inactive,
 * disabled or not-added states, to not installed and two error cases.
 */
namespace WinGuiV5.Outlook
{
    public enum OutlookInstallationResult
    {
        Installed,
        InstalledButInactive,
        InstalledButDisabled,
        InstalledButNotAdded,
        NotInstalled,
        HKLMSetError,
        LoadBehaviourError
    }
}
