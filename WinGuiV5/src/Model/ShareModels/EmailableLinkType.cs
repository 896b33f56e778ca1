/*
 * Lists the kinds of link or notification that can be sent by email, numbered from zero.
 */
namespace WinGuiV5.Model.ShareModels
{
    public enum EmailableLinkType
    {
        File = 0,
        Folder = 1,
        Tresor = 2,
        InvitationLink = 3,
        FileRequest = 4,
        ManualEmailNotification = 5,
        Signup = 6
    }
}
