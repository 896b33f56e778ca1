/*
 * Extends the current-user parameters with a content switcher and a file opener.
 */
using WinGuiV5.Utilities;

namespace WinGuiV5.Model
{
    internal class RecentsModelInputParameters : CurrentUserInputParameters
    {
        public AdditionalContentSwitcher Selectioner { get; set; }
        public FileOpener FileOpener { get; set; }
    }
}
