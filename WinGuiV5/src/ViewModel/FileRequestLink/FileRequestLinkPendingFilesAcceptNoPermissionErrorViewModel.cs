/*
 * Backs an error view for a tresor the user lacks permission for. The description is built by
 * inserting the tresor name into a resource string, and the owner's display name and email are
 * exposed. A command opens a mail to that owner.
 */
using System.Windows.Input;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Model.Commands;
using WinGuiV5.Model.FileRequestLink;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;

namespace WinGuiV5.ViewModel.FileRequestLink
{
    public class FileRequestLinkPendingFilesAcceptNoPermissionErrorViewModel: ViewModelBase
    {
        public string TresorName { get; }
        public User TresorOwner { get; }

        /// <summary>
        /// FormatSmart fills the {TresorName} placeholder from the anonymous object's property
        /// name.
        /// </summary>
        public string ErrorDescription => Resources.FRL_PermissionError_Description.FormatSmart(new { TresorName });

        public string OwnerName => TresorOwner.GetDisplayName();
        public string OwnerEmail => TresorOwner.Email;

        public ICommand OpenMailCommand { get; }

        public FileRequestLinkPendingFilesAcceptNoPermissionErrorViewModel(string tresorName, User tresorOwner)
        {
            TresorName = tresorName;
            TresorOwner = tresorOwner;

            // Subject and body are left empty; the owner's email is read when the command runs,
            // not when it is built.
            OpenMailCommand = new DelegateCommand(_ => CommonUtils.MailtoEmailAddress(OwnerEmail, "", "", false, "https://support.example/contact"));
        }
    }
}
