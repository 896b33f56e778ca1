/*
 * Names the four ribbon colors a notification can use.
 */
namespace WinGuiV5.ViewModel.NotificationFramework
{
    public enum NotificationFrameworkRibbonColor
    {
        Blue,
        Green,
        Orange,
        Red
    }
}
