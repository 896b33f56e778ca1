/*
 * Lists ribbon colors and the actions a notification can offer, such as accept, dismiss or logout.
 */
namespace WinGuiV5.ViewModel.NotificationFramework
{
    public enum NotificationFrameworkRibbonColor
    {
        Blue,
        Green,
        Orange,
        Red,
    }

    public enum NotificationFrameworkAction
    {
        Accept,
        Details,
        Dismiss,
        Link,
        Logout
    }
}
