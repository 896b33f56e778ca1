/*
 * View model for one invited email address, tied to the host that manages the invitation list. Its
 * RemoveInvitationFromList command does no work itself and instead passes this view model to the
 * host's own RemoveInvitationFromList command, so the host decides how removal happens.
 */
using System;
using System.Windows.Input;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;

namespace WinGuiV5.ViewModel
{
    public class NewMemberViewModel : ViewModelBase
    {
        private IMemberHost host;
        private string email;
        private ICommand removeInvitationFromList;


        public IMemberHost Host
        {
            get { return host; }
            set
            {
                if (object.Equals(host, value)) return;
                host = value;
                NotifyPropertyChanged("Host");
            }
        }

        public string Email
        {
            get { return email; }
            set
            {
                if (string.Equals(email, value, StringComparison.Ordinal)) return;
                email = value;
                NotifyPropertyChanged("Email");
            }
        }

        public ICommand RemoveInvitationFromList
        {
            get { return removeInvitationFromList; }
            set
            {
                if (object.Equals(removeInvitationFromList, value)) return;
                removeInvitationFromList = value;
                NotifyPropertyChanged("RemoveInvitationFromList");
            }
        }

        /// <summary>
        /// Sets a sample address so a design surface has something to show, leaving Host and the
        /// command null.
        /// </summary>
        [Obsolete("For designer only")]
        public NewMemberViewModel()
        {
            this.Email = "am";
        }

        public NewMemberViewModel(string email, IMemberHost host, bool isRmsTresor)
        {
            Host = host;
            Email = email;
            #region Command init
            // Host is read when the command runs, not when it is built, so a later Host assignment
            // redirects removal, and Host must be non-null by then.
            RemoveInvitationFromList = new DelegateCommand(o =>
            {
                Host.RemoveInvitationFromList.Execute(this);
            }, null, null);
            #endregion
        }
    }
}
