/*
 * Outcomes an activity extension reports; Normal is 0 and the default.
 */
using WGL = WinGui.Utilities.Localization.WinGuiLocalization;

namespace WinGuiV5.ViewModel
{
    internal enum ActivityExtendResult
    {
        Normal,
        TresorCreated,
        AlreadyAdded,
        Error
    }
}
