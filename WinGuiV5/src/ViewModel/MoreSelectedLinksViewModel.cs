/*
 * Backs a panel shown when several shared links are selected, summarizing how many of them are
 * active and how many are expired. The two counts drive the header text and three display flags,
 * and each count setter raises change notifications for every value derived from it. The revoke
 * and remove-expired commands call delegates supplied by the caller. CanDeletePermanently reads
 * permission state from the core service cache.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using GalaSoft.MvvmLight.Ioc;
using System.Threading.Tasks;
using System.Windows.Input;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Model.Commands;
using WinGuiV5.Services;
using SmartFormat;
using WinGuiV5.Views.Utilities;
using WinGuiV5.Properties;
using WinGuiV5.Utilities.AsyncApiExtensions;

namespace WinGuiV5.ViewModel
{
    public class MoreSelectedLinksViewModel : ViewModelBase, ISelectedContentOperator
    {
        private readonly ICoreService _coreService;
        private int _expiredCount;
        private int _activeCount;
        private ICommand _revokeCommand;
        private ICommand _removeExpiredsCommand;

        #region Properties

        /// <summary>
        /// Derived on each read; the setters of both counts raise its change notification.
        /// </summary>
        public int TotalCount => ExpiredCount + ActiveCount;

        /// <summary>
        /// Raises OnlyActive but not OnlyExpired, because OnlyActive depends only on the expired
        /// count.
        /// </summary>
        public int ExpiredCount
        {
            get => _expiredCount;
            set
            {
                if (_expiredCount == value)
                {
                    return;
                }
                _expiredCount = value;
                NotifyPropertyChanged(nameof(TotalCount));
                NotifyPropertyChanged(nameof(Header));
                NotifyPropertyChanged(nameof(OnlyActive));
                NotifyPropertyChanged(nameof(Mixed));
                NotifyPropertyChanged();
            }
        }

        public int ActiveCount
        {
            get => _activeCount;
            set
            {
                if (_activeCount == value)
                {
                    return;
                }
                _activeCount = value;
                NotifyPropertyChanged(nameof(TotalCount));
                NotifyPropertyChanged(nameof(Header));
                NotifyPropertyChanged(nameof(OnlyExpired));
                NotifyPropertyChanged(nameof(Mixed));
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Examples: 0 expired and 3 active gives the active template with 3; 5 expired and 0
        /// active gives the inactive template with 5; 2 expired and 4 active gives the mixed
        /// template with 6. When both counts are 0, OnlyActive wins and the active template gets 0.
        /// </summary>
        public string Header => OnlyActive ? Resources.LL_MoreLinks_Active.FormatSmart(ActiveCount)
            : (OnlyExpired ? Resources.LL_MoreLinks_Inactive.FormatSmart(ExpiredCount)
            : Resources.LL_MoreLinks_Mixed.FormatSmart(TotalCount));

        /// <summary>
        /// When both counts are zero, OnlyActive and OnlyExpired are both true and Mixed is false.
        /// </summary>
        public bool OnlyActive => ExpiredCount == 0;

        public bool OnlyExpired => ActiveCount == 0;

        public bool Mixed => !OnlyActive && !OnlyExpired;

        public ICommand RevokeCommand
        {
            get => _revokeCommand;
            set
            {
                if (Equals(_revokeCommand, value))
                {
                    return;
                }

                _revokeCommand = value;

                NotifyPropertyChanged();
            }
        }

        public ICommand RemoveExpiredsCommand
        {
            get => _removeExpiredsCommand;
            set
            {
                if (Equals(_removeExpiredsCommand, value))
                {
                    return;
                }

                _removeExpiredsCommand = value;

                NotifyPropertyChanged();
            }
        }
        #endregion

        /// <summary>
        /// The counts are set through their properties, which raises their notifications; the
        /// commands forward to the delegates passed in.
        /// </summary>
        public MoreSelectedLinksViewModel(int expiredSelected, int activeSelected, Func<Task> revokeAll, Func<Task> removeAll)
        {
            _coreService = SimpleIoc.Default.GetInstance<ICoreService>();
            ExpiredCount = expiredSelected;
            ActiveCount = activeSelected;
            RemoveExpiredsCommand = new DelegateCommand(arg => { removeAll(); });
            RevokeCommand = new DelegateCommand(arg => { revokeAll(); });
        }

        /// <summary>
        /// Required for design time only
        /// </summary>
        [Obsolete("Only for designer! Do not use!")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public MoreSelectedLinksViewModel()
        {
            // Sample counts for the designer: no active links makes OnlyExpired true, so Header
            // uses the inactive template with 1174. This constructor leaves _coreService null.
            ActiveCount = 0;
            ExpiredCount = 1174;
        }



        /// <summary>
        /// True when the userspace reports Success for permanent deletion, or when the inactive
        /// live link feature flag is off; with the flag off, the error code does not matter.
        /// </summary>
        public bool CanDeletePermanently
        {
            get
            {
                var us = _coreService.Cache.UserspaceState;
                return us.CanDeletePermanently == Error.Types.ErrorCode.Success || !us.HasInactiveLiveLinkEnabledFeatureFlag();
            }
        }

        /// <summary>
        /// Always reports MultiLinks, whatever the counts are.
        /// </summary>
        public SelectedContentType GetContentType()
        {
            return SelectedContentType.MultiLinks;
        }
    }
}
