/*
 * default(MailProviders) is OutlookApp; None is declared last with value 3.
 */
namespace WinGuiV5.ViewModel
{
    public enum MailProviders
    {
        OutlookApp,
        Gmail,
        OutlookWeb,
        None
    }
}
