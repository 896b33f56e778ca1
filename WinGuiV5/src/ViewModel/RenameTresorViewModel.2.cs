/*
 * Holds the state of a dialog that renames a tresor: the old name, the name being typed, the
 * caller's permission and whether the tresor is shared. The main constructor copies these in,
 * works out whether the rename-for-all option may be offered, and seeds the new name with the old
 * one. The parameterless constructor fills in sample values only at design time. Every setter
 * returns early on an unchanged value and otherwise raises PropertyChanged so bindings refresh.
 */
using System;
using Garrimex.Asyncapi.Messages;

namespace WinGuiV5.ViewModel
{
    public class RenameTresorViewModel : ViewModelBase
    {
        private string initialTresorName;
        private string newTresorName;
        private bool canSetRenameAll;
        private TresorMemberState.Types.Permission permission;
        private bool renameForAll;
        private bool isShared;

        public string InitialTresorName
        {
            get
            {
                return initialTresorName;
            }
            set
            {
                if (String.Equals(initialTresorName, value, StringComparison.Ordinal))
                    return;
                initialTresorName = value;
                NotifyPropertyChanged(nameof(InitialTresorName));
            }
        }

        public string NewTresorName
        {
            get
            {
                return newTresorName;
            }

            set
            {
                // Ordinal comparison, so a change of letter case alone counts as a new name and is
                // stored and announced.
                if (String.Equals(newTresorName, value, StringComparison.Ordinal))
                    return;
                newTresorName = value;
                // RenameEnabled is computed from this field and has no setter of its own, so it is
                // announced here for its binding to re-evaluate.
                NotifyPropertyChanged(nameof(RenameEnabled));
                NotifyPropertyChanged(nameof(NewTresorName));
            }
        }

        /// <summary>
        /// True for any non-empty text, including the unchanged old name that the constructor seeds
        /// in.
        /// </summary>
        public bool RenameEnabled => NewTresorName.Length > 0;

        public bool CanSetRenameAll
        {
            get
            {
                return canSetRenameAll;
            }

            set
            {
                if (canSetRenameAll == value)
                    return;
                canSetRenameAll = value;
                NotifyPropertyChanged(nameof(CanSetRenameAll));
            }
        }

        public TresorMemberState.Types.Permission Permission
        {
            get
            {
                return permission;
            }

            set
            {
                if (permission == value)
                    return;
                permission = value;
                NotifyPropertyChanged(nameof(Permission));
            }
        }

        public bool RenameForAll
        {
            get
            {
                return renameForAll;
            }

            set
            {
                if (renameForAll == value)
                    return;
                renameForAll = value;
                NotifyPropertyChanged(nameof(RenameForAll));
            }
        }

        public bool IsShared
        {
            get
            {
                return isShared;
            }

            set
            {
                if (isShared == value)
                    return;
                isShared = value;
                NotifyPropertyChanged(nameof(IsShared));
            }
        }

        public RenameTresorViewModel()
        {
            // Outside design time this constructor sets nothing, so every field keeps its default
            // value.
            if (App.IsDesignTime)
            {
                InitialTresorName = "tresor name";
                Permission = TresorMemberState.Types.Permission.Administrator;
                IsShared = false;

                CanSetRenameAll = true;
                NewTresorName = InitialTresorName;
            }
        }

        public RenameTresorViewModel(string oldTresorName, TresorMemberState.Types.Permission permission, bool isShared)
        {
            InitialTresorName = oldTresorName;
            Permission = permission;
            IsShared = isShared;

            // Offered only for a shared tresor whose caller is Creator or Administrator. For
            // example, a shared tresor with any other permission gives false, and an unshared
            // tresor gives false whatever the permission.
            CanSetRenameAll = IsShared && (Permission == TresorMemberState.Types.Permission.Creator || Permission == TresorMemberState.Types.Permission.Administrator);
            // Assigned after the other properties so the edit box starts out holding the current
            // name.
            NewTresorName = oldTresorName;
        }
    }
}
