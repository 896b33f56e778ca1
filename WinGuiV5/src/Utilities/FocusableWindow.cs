/*
 * Declares a window that can focus an Email or Password field, with selectAll defaulting to false.
 * Email is 0, the enum default.
 */
namespace WinGuiV5.Utilities
{
    public interface IFocusableWindow
    {
        void FocusField(FocusableField focusableField, bool selectAll = false);
    }

    public enum FocusableField
    {
        Email,
        Password
    }
}
