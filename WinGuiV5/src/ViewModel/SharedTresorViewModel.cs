/*
 * Holds the display and command state for one shared tresor in a user's list: its name, id, the
 * member's role, and the user view model that owns it. Every setter raises a change notification
 * only when the value really changes. The constructor assigns the plain values first, reads the
 * data-room flag for the tresor from the core service cache, and then creates commands that pass
 * this tresor's id on to the host's own commands.
 */
using System;
using System.Text;
using System.Windows.Input;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Converters;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Services;

namespace WinGuiV5.ViewModel
{
    public class SharedTresorViewModel : ViewModelBase
    {
        #region Members

        private string _TresorName;
        private TresorId _TresorId;
        private Roles _MemberPermission;
        private ICommand _RemoveUserCommand;
        private ICommand _LeaveTresorCommand;
        private ICommand _TresorCommand;
        private IUserViewModel _Host;
        private bool _CanRemoveUser;
        private bool _IsDataRoom;

        #endregion

        #region GCH

        #region properties

        public string TresorName
        {
            get
            {
                return _TresorName;
            }
            set
            {
                // The comparison is ordinal, so a change in letter case alone still counts as a
                // new name and raises a notification.
                if (string.Equals(_TresorName, value, StringComparison.Ordinal))
                {
                    return;
                }

                _TresorName = value;
                NotifyPropertyChanged("TresorName");
            }
        }

        public TresorId TresorId
        {
            get
            {
                return _TresorId;
            }
            set
            {
                if (_TresorId == value)
                {
                    return;
                }

                _TresorId = value;
                NotifyPropertyChanged("TresorId");
            }
        }

        public Roles Permission
        {
            get
            {
                return _MemberPermission;
            }
            set
            {
                if (_MemberPermission == value)
                {
                    return;
                }

                _MemberPermission = value;
                // MemberRoleGui is computed from Permission and has no field of its own, so it
                // must be re-announced here or bound text would keep showing the old role.
                NotifyPropertyChanged("MemberRoleGui");
                NotifyPropertyChanged("Permission");
            }
        }

        public string MemberRoleGui
        {
            get
            {
                // Each read turns the current role into localized text with LocalizedEnumConverter
                // under the current UI culture, then inserts that text into the
                // Users_SharedUserRole template through SmartFormat.
                return Smart.Format(Resources.Users_SharedUserRole, new LocalizedEnumConverter().Convert(Permission, typeof(Roles), null, System.Globalization.CultureInfo.CurrentCulture).ToString());
            }
        }

        public ICommand RemoveUserCommand
        {
            get
            {
                return _RemoveUserCommand;
            }
            set
            {
                if (Equals(_RemoveUserCommand, value))
                {
                    return;
                }

                _RemoveUserCommand = value;
                NotifyPropertyChanged("RemoveUserCommand");
            }
        }

        public ICommand LeaveTresorCommand
        {
            get
            {
                return _LeaveTresorCommand;
            }
            set
            {
                if (Equals(_LeaveTresorCommand, value))
                {
                    return;
                }

                _LeaveTresorCommand = value;
                NotifyPropertyChanged("LeaveTresorCommand");
            }
        }

        public ICommand TresorCommand
        {
            get
            {
                return _TresorCommand;
            }
            set
            {
                if (Equals(_TresorCommand, value))
                {
                    return;
                }

                _TresorCommand = value;
                NotifyPropertyChanged("TresorCommand");
            }
        }

        public IUserViewModel Host
        {
            get
            {
                return _Host;
            }
            // The setter is private, so only the constructor assigns the host.
            private set
            {
                if (Equals(_Host, value))
                {
                    return;
                }

                _Host = value;
                NotifyPropertyChanged("Host");
            }
        }

        public bool CanRemoveUser
        {
            get
            {
                return _CanRemoveUser;
            }
            set
            {
                if (_CanRemoveUser == value)
                {
                    return;
                }

                _CanRemoveUser = value;
                NotifyPropertyChanged("CanRemoveUser");
            }
        }

        public bool IsDataRoom
        {
            get
            {
                return _IsDataRoom;
            }

            set
            {
                if (_IsDataRoom == value)
                {
                    return;
                }
                _IsDataRoom = value;
                NotifyPropertyChanged("IsDataRoom");
            }
        }
        #endregion
        #endregion

        public SharedTresorViewModel(string tresorName, TresorId tresorId, Roles initialPermission, IUserViewModel host, bool canRemoveUser)
        {
            // TresorId must be set before the cache lookup below, because that lookup reads the
            // property and not the parameter.
            CanRemoveUser = canRemoveUser;
            TresorName = tresorName;
            Permission = initialPermission;
            Host = host;
            TresorId = tresorId;
            // Resolves ICoreService from the default SimpleIoc container and indexes its tresor
            // cache with this id, so the tresor is expected to be cached when this view model is
            // built.
            IsDataRoom = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<ICoreService>().Cache.Tresors[TresorId].Proto.IsDataRoom;

            // Both commands ignore their parameter and read Host and TresorId only when they run,
            // so they call whatever host command exists at that moment.
            RemoveUserCommand = new DelegateCommand((a) => Host.RemoveUserCommand.Execute(TresorId));
            TresorCommand = new DelegateCommand((a) => Host.TresorCommand.Execute(TresorId));
        }
    }
}
