using WinGuiV5.Outlook;

namespace WinGuiV5.DRM.Helpers
{
    /// <summary>
    /// Which Office versions are installed, for the DRM setup (the Outlook part detects them).
    /// </summary>
    public static class OfficeHelper
    {
        public static OfficeVersions GetOfficeVersions()
        {
            return OutlookHelpers.GetOfficeVersionFlags();
        }
    }
}
