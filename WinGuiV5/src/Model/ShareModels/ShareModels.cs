/*
 * Lists the kinds of link that can be emailed and the mail providers that can send them.
 */
using System.ComponentModel;

namespace WinGuiV5.Model.ShareModels
{
    public enum EmailableLinkType
    {
        File,
        Folder,
        Tresor,
        InvitationLink,
        FileRequest,
        ManualEmailNotification,

    }

    public enum MailProviders
    {
        /// <summary>
        /// Each provider carries a short Description string, and None is tagged "paste".
        /// </summary>
        [Description("default_app")]
        DefaultApp,
        [Description("gmail")]
        Gmail,
        [Description("owa")]
        OutlookWeb,
        [Description("paste")]
        None
    }
}
