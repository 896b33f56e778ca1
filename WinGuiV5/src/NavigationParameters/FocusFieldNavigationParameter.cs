/*
 * Tells a target which field to focus and whether to select its existing text; selection is off
 * unless the constructor is asked for it.
 */
using WinGuiV5.NavigationParameters.Base;
using WinGuiV5.Utilities;

namespace WinGuiV5.NavigationParameters
{
    public class FocusFieldNavigationParameter
    {
        public FocusableField FocusableField { get; set; }

        public bool SelectAll { get; set; }

        public FocusFieldNavigationParameter(FocusableField focusableField, bool selectAll = false)
        {
            FocusableField = focusableField;
            SelectAll = selectAll;
        }
    }
}
