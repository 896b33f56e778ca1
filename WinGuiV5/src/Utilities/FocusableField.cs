/*
 * Names the input fields a window can move keyboard focus to through IFocusableWindow.FocusField.
 */
namespace WinGuiV5.Utilities
{
    public enum FocusableField
    {
        Email,
        Password
    }
}
