/*
 * Holds the Tresorname and the new owner's name and email for an ownership transfer dialog, and
 * raises a change notification through the base class only when an internal setter receives a
 * different value.
 */
using System;

namespace WinGuiV5.ViewModel
{
    public class TransferOwnershipDialogViewModel : ViewModelBase
    {
        private string tresorname;
        private string owner_name;
        private string owner_email;

        public string Tresorname
        {
            get
            {
                return tresorname;
            }

            internal set
            {
                // Ordinal comparison treats a case-only change, such as "Team" to "team", as new
                // and notifies, while two nulls compare equal and skip notification.
                if (string.Equals(tresorname, value, StringComparison.Ordinal))
                {
                    return;
                }

                tresorname = value;
                NotifyPropertyChanged("Tresorname");
            }
        }

        //new owner
        public string NewOwnerName
        {
            get
            {
                return owner_name;
            }

            // Internal setters leave these properties read-only outside this assembly.
            internal set
            {
                if (string.Equals(owner_name, value, StringComparison.Ordinal))
                {
                    return;
                }

                owner_name = value;
                NotifyPropertyChanged("NewOwnerName");
            }
        }

        public string NewOwnerEmail
        {
            get
            {
                return owner_email;
            }

            internal set
            {
                if (string.Equals(owner_email, value, StringComparison.Ordinal))
                {
                    return;
                }

                owner_email = value;
                NotifyPropertyChanged("NewOwnerEmail");
            }
        }
    }
}
