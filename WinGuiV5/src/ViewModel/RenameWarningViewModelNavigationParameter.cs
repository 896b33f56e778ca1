/*
 * Navigation payload whose three flags RenameWarningViewModel copies into its matching properties.
 */
namespace WinGuiV5.ViewModel
{
    public class RenameWarningViewModelNavigationParameter
    {
        public bool IsFolder { get; set; }
        public bool IsLinkWarning { get; set; }
        public bool IsLockWarning { get; set; }
    }
}
