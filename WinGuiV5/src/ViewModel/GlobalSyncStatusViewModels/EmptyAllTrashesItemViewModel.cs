/*
 * Tracks the progress of emptying all trashes as a status item. The owner updates DoneCount, and
 * its setter raises change notifications for every value derived from it: the title, description,
 * badge, percentage and the active and finished flags. The item stays active until DoneCount
 * reaches TotalCount or the user dismisses it. Dismissing also runs the interrupt callback given
 * to the constructor.
 */
using System;
using System.Windows.Input;
using System.Windows.Media;
using GalaSoft.MvvmLight;
using SmartFormat;
using WinGuiV5.MarkupExtensions;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;

namespace WinGuiV5.ViewModel.GlobalSyncStatusViewModels
{
	internal sealed class EmptyAllTrashesItemViewModel : ViewModelBase, IGlobalSyncStatusItemViewModel
	{
		public GlobalSyncStatusItemType Type => GlobalSyncStatusItemType.AdHoc;

		public bool IsFinished => DoneCount == TotalCount;

		public bool IsInError => false;

		public bool IsActive => DoneCount < TotalCount && !IsDismissed;

		private bool _isDismissed;

		public bool IsDismissed
		{
			get => _isDismissed;
			set
			{
				// Same-value assignments return early so bindings get no redundant notifications.
				if (_isDismissed == value)
				{
					return;
				}

				_isDismissed = value;
				// IsActive reads IsDismissed, so it must be re-notified whenever dismissal
				// changes.
				NotifyPropertyChanged(nameof(IsActive));
				NotifyPropertyChanged(nameof(IsDismissed));
			}
		}

		public string Title =>
			DoneCount < TotalCount
				? Resources.EmptyAllTrashes_ProgressHeader
				: Resources.GlobalSyncStatus_EmptyAllTrashItem_DoneTitle;

		public int TotalCount { get; }

		private int _doneCount;

		public int DoneCount
		{
			get => _doneCount;
			set
			{
				if (_doneCount == value)
				{
					return;
				}

				_doneCount = value;
				// Every property computed from DoneCount is notified here, so bound views refresh
				// together.
				NotifyPropertyChanged(nameof(IsFinished));
				NotifyPropertyChanged(nameof(IsActive));
				NotifyPropertyChanged(nameof(Title));
				NotifyPropertyChanged(nameof(Description));
				NotifyPropertyChanged(nameof(BadgeSource));
				NotifyPropertyChanged(nameof(ProgressGui));
				NotifyPropertyChanged(nameof(DoneCount));
			}
		}

		public string Description => Smart.Format(Resources.GlobalSyncStatus_EmptyAllTrashItem_Description, DoneCount, TotalCount);

		public ImageSource BadgeSource
		{
			get
			{
				try
				{
					if (DoneCount == TotalCount)
					{
						return new MultiDpiExtension(@"../Images/donebadge.png").MyProvideValue();
					}

					return new MultiDpiExtension(@"../Images/badge/globalsyncstatus/permanent-delete-13px.png").MyProvideValue();
				}
				catch (Exception ex)
				{
					// The error is logged without awaiting, and the getter then returns null.
					App.Current.Logger.LogErrorAsync(nameof(BadgeSource), ex);
				}

				return null;
			}
		}

		/// <summary>
		/// The floating-point percentage is truncated toward zero when cast, so 2 of 3 gives 66.
		/// </summary>
		public int ProgressGui => (int)(100.0 * DoneCount / TotalCount);

		private ICommand _dismissCommand;
		public ICommand DismissCommand
		{
			get => _dismissCommand;
			set
			{
				if (Equals(_dismissCommand, value))
				{
					return;
				}

				_dismissCommand = value;
				NotifyPropertyChanged(nameof(DismissCommand));
			}
		}

		public EmptyAllTrashesItemViewModel(int totalCount, Action interrupt)
		{
			TotalCount = totalCount;

			// Dismissing hides the item first, then runs the caller's interrupt callback.
			DismissCommand = new DelegateCommand(arg =>
			{
				IsDismissed = true;
				interrupt();
			});
		}
	}
}
