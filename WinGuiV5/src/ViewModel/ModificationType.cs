/*
 * Lists a single modification kind, Password, valued 0 and therefore the default.
 */
namespace WinGuiV5.ViewModel
{
    public enum ModificationType
    {
        Password
    }
}
