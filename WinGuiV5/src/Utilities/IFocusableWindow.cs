/*
 * Contract for focusing a FocusableField; selectAll defaults to false when omitted.
 */
namespace WinGuiV5.Utilities
{
    public interface IFocusableWindow
    {
        void FocusField(FocusableField focusableField, bool selectAll = false);
    }
}
