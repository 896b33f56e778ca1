/*
 * Names the actions a notification can offer the user.
 */
namespace WinGuiV5.ViewModel.NotificationFramework
{
    public enum NotificationFrameworkAction
    {
        Accept, 
        Details, 
        Dismiss, 
        Link, 
        Logout
    }
}
