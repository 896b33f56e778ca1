/*
 * The four view kinds; EncryptedLinks is 0, the default.
 */
namespace WinGuiV5.ViewModel
{
    public enum ViewType
    {
        EncryptedLinks, Contacts, MyAccount, Settings
    }
}
