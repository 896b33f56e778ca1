/*
 * Tells the target page which field to focus after navigation and whether its text gets selected;
 * selection defaults to off.
 */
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
