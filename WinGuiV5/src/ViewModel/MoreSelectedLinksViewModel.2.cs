/*
 * Backs a view for a selection of several links by keeping counts of expired and active links,
 * from which it derives a total, a header text and three related flags. The constructor takes both
 * counts and two async callbacks, and wraps each callback in a command. Invoking a command starts
 * its task without awaiting it. The right to delete permanently is read from the core service's
 * cached userspace state.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Services;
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

		public int TotalCount => ExpiredCount + ActiveCount;

		public int ExpiredCount
		{
			get => _expiredCount;
			set
			{
				// Each count setter raises notifications for every property derived from that
				// count, so the header and flags stay in step with it.
				if (_expiredCount == value)
					return;

				_expiredCount = value;
				NotifyPropertyChanged(nameof(TotalCount));
				NotifyPropertyChanged(nameof(Header));
				// OnlyExpired is not raised here because it depends only on ActiveCount.
				NotifyPropertyChanged(nameof(OnlyActive));
				NotifyPropertyChanged(nameof(Mixed));
				NotifyPropertyChanged(nameof(ExpiredCount));
			}
		}

		public int ActiveCount
		{
			get => _activeCount;
			set
			{
				if (_activeCount == value)
					return;

				_activeCount = value;
				NotifyPropertyChanged(nameof(TotalCount));
				NotifyPropertyChanged(nameof(Header));
				NotifyPropertyChanged(nameof(OnlyExpired));
				NotifyPropertyChanged(nameof(Mixed));
				NotifyPropertyChanged(nameof(ActiveCount));
			}
		}

		public string Header
		{
			get
			{
				// With both counts zero, OnlyActive wins and the active text shows 0.
				if (OnlyActive)
				{
					return Smart.Format(Resources.LL_MoreLinks_Active, ActiveCount);
				}

				return OnlyExpired
					? Smart.Format(Resources.LL_MoreLinks_Inactive, ExpiredCount)
					: Smart.Format(Resources.LL_MoreLinks_Mixed, TotalCount);
			}
		}

		public bool OnlyActive => ExpiredCount == 0;

		public bool OnlyExpired => ActiveCount == 0;

		/// <summary>
		/// For example, 3 expired and 2 active gives Mixed true, and the header uses the mixed text
		/// with 5.
		/// </summary>
		public bool Mixed => !OnlyActive && !OnlyExpired;

		public ICommand RevokeCommand
		{
			get => _revokeCommand;
			set
			{
				if (Equals(_revokeCommand, value))
					return;

				_revokeCommand = value;
				NotifyPropertyChanged(nameof(RevokeCommand));
			}
		}

		public ICommand RemoveExpiredsCommand
		{
			get => _removeExpiredsCommand;
			set
			{
				if (Equals(_removeExpiredsCommand, value))
					return;

				_removeExpiredsCommand = value;
				NotifyPropertyChanged(nameof(RemoveExpiredsCommand));
			}
		}

		public MoreSelectedLinksViewModel(int expiredSelected, int activeSelected, Func<Task> revokeAll, Func<Task> removeAll)
		{
			_coreService = SimpleIoc.Default.GetInstance<ICoreService>();
			ExpiredCount = expiredSelected;
			ActiveCount = activeSelected;

			RemoveExpiredsCommand = new DelegateCommand(
				_ =>
				{
					removeAll.Invoke();
				});

			RevokeCommand = new DelegateCommand(
				_ =>
				{
					revokeAll.Invoke();
				});
		}

		/// <summary>
		/// Sets sample counts for the designer; _coreService is not assigned on this path.
		/// </summary>
		[Obsolete("Only for designer! Do not use!")]
		public MoreSelectedLinksViewModel()
		{
			ActiveCount = 0;
			ExpiredCount = 1174;
		}

		public bool CanDeletePermanently
		{
			get
			{
				var userspaceState = _coreService.Cache.UserspaceState;
				// True when the cache reports NoError for permanent deletion, or when
				// HasInactiveLiveLinkEnabledFeatureFlag reports false for the userspace state.
				return userspaceState.CanDeletePermanently == Error.Types.ErrorCode.NoError || !userspaceState.HasInactiveLiveLinkEnabledFeatureFlag();
			}
		}

		public SelectedContentType GetContentType() => SelectedContentType.MultiLinks;
	}
}
