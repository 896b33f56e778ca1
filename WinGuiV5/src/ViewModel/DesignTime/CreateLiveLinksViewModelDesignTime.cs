/*
 * Provides a fixed sample state for the create-live-links settings view, so a designer can render
 * it without a live account or server. Most toggles start true, so their controls show as enabled
 * and checked. Each settable property uses the same guard: if the new value equals the stored one
 * it returns early; otherwise it stores the value and raises NotifyPropertyChanged from the base
 * view model. ExpireDays and OpenCount also announce the computed text that is built from them.
 * Getter-only properties keep the values set by their initializers.
 */
using System;
using SmartFormat;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel.Share;

namespace WinGuiV5.ViewModel.DesignTime
{
	/// <summary>
	/// Overrides nothing, so every member here adds to what the base view model exposes.
	/// </summary>
	internal class CreateLiveLinksViewModelDesignTime : CreateLiveLinksViewModel
	{
		/// <summary>
		/// Has no initializer and nothing in this class assigns it, so it stays false.
		/// </summary>
		public bool CanUpgrade { get; }

		private bool _isExpirationDateSet = true;

		public bool IsExpirationDateSet
		{
			get { return _isExpirationDateSet; }
			set
			{
				// The early return means that setting the current value again raises no
				// PropertyChanged, so bound controls are not refreshed for no change.
				if (Equals(_isExpirationDateSet, value))
					return;

				_isExpirationDateSet = value;
				NotifyPropertyChanged(nameof(IsExpirationDateSet));
			}
		}

		public bool ExpireLimitSettingExceeded { get; } = true;

		/// <summary>
		/// The value is kept as text and never parsed here; FreeExpirationText inserts it into its
		/// message as typed.
		/// </summary>
		private string _expireDays = "30";

		public string ExpireDays
		{
			get { return _expireDays; }
			set
			{
				// An ordinal comparison treats "30" and " 30" as different values, so any change
				// in the characters triggers the notifications below.
				if (string.Equals(_expireDays, value, StringComparison.Ordinal))
					return;

				_expireDays = value;
				// FreeExpirationText is computed from ExpireDays and has no setter of its own, so
				// this is the only place that tells bindings to read it again; without it the
				// label would keep its old text.
				NotifyPropertyChanged(nameof(FreeExpirationText));
				NotifyPropertyChanged(nameof(ExpireDays));
			}
		}

		/// <summary>
		/// The date is computed on every read as the current time plus 30 days, formatted by
		/// ToYearMonthDayWithNumbers and placed into LL_ExpiresDays by Smart.Format. It does not
		/// depend on ExpireDays, so editing ExpireDays leaves this text unchanged.
		/// </summary>
		public string ExpireWholeText => Smart.Format(Resources.LL_ExpiresDays, DateTimeFormatter.ToYearMonthDayWithNumbers(DateTime.Now + TimeSpan.FromDays(30)));

		private bool _hasOpenCount = true;

		public bool HasOpenCount
		{
			get { return _hasOpenCount; }
			set
			{
				if (Equals(_hasOpenCount, value))
					return;

				_hasOpenCount = value;
				NotifyPropertyChanged(nameof(HasOpenCount));
			}
		}

		private bool _openLimitSettingExceeded = true;

		public bool OpenLimitSettingExceeded
		{
			get { return _openLimitSettingExceeded; }
			set
			{
				if (Equals(_openLimitSettingExceeded, value))
					return;

				_openLimitSettingExceeded = value;
				NotifyPropertyChanged(nameof(OpenLimitSettingExceeded));
			}
		}

		/// <summary>
		/// Uses the same string-backed pattern as ExpireDays; FreeOpenLimitText is built from this
		/// value.
		/// </summary>
		private string _openCount = "30";

		public string OpenCount
		{
			get { return _openCount; }
			set
			{
				if (string.Equals(_openCount, value, StringComparison.Ordinal))
					return;

				_openCount = value;
				// FreeOpenLimitText has no setter of its own, so it is announced here before
				// OpenCount itself.
				NotifyPropertyChanged(nameof(FreeOpenLimitText));
				NotifyPropertyChanged(nameof(OpenCount));
			}
		}

		private bool _isPasswordForLink = true;

		public bool IsPasswordForLink
		{
			get { return _isPasswordForLink; }
			set
			{
				if (Equals(_isPasswordForLink, value))
					return;

				_isPasswordForLink = value;
				NotifyPropertyChanged(nameof(IsPasswordForLink));
			}
		}

		private bool _canModifyPasswordProtectionToggle = true;

		public bool CanModifyPasswordProtectionToggle
		{
			get { return _canModifyPasswordProtectionToggle; }
			set
			{
				if (Equals(_canModifyPasswordProtectionToggle, value))
					return;

				_canModifyPasswordProtectionToggle = value;
				NotifyPropertyChanged(nameof(CanModifyPasswordProtectionToggle));
			}
		}

		private bool _isAccessLogsChecked = true;

		public bool IsAccessLogsChecked
		{
			get { return _isAccessLogsChecked; }
			set
			{
				if (Equals(_isAccessLogsChecked, value))
					return;

				_isAccessLogsChecked = value;
				NotifyPropertyChanged(nameof(IsAccessLogsChecked));
			}
		}

		private bool _isAccessLogsEnabled = true;

		public bool IsAccessLogsEnabled
		{
			get { return _isAccessLogsEnabled; }
			set
			{
				if (Equals(_isAccessLogsEnabled, value))
					return;

				_isAccessLogsEnabled = value;
				NotifyPropertyChanged(nameof(IsAccessLogsEnabled));
			}
		}

		private bool _isLinkEmailVerificationChecked = true;

		public bool IsLinkEmailVerificationChecked
		{
			get { return _isLinkEmailVerificationChecked; }
			set
			{
				if (Equals(_isLinkEmailVerificationChecked, value))
					return;

				_isLinkEmailVerificationChecked = value;
				NotifyPropertyChanged(nameof(IsLinkEmailVerificationChecked));
			}
		}

		/// <summary>
		/// Unlike most toggles here, this one starts false.
		/// </summary>
		private bool _isLinkEmailVerificationEnabled;

		public bool IsLinkEmailVerificationEnabled
		{
			get { return _isLinkEmailVerificationEnabled; }
			set
			{
				if (Equals(_isLinkEmailVerificationEnabled, value))
					return;

				_isLinkEmailVerificationEnabled = value;
				NotifyPropertyChanged(nameof(IsLinkEmailVerificationEnabled));
			}
		}

		private bool _canModifyDownloadProtection = true;

		public bool CanModifyDownloadProtection
		{
			get { return _canModifyDownloadProtection; }
			set
			{
				if (Equals(_canModifyDownloadProtection, value))
					return;

				_canModifyDownloadProtection = value;
				NotifyPropertyChanged(nameof(CanModifyDownloadProtection));
			}
		}

		private bool _isDownloadProtectionChecked = true;

		public bool IsDownloadProtectionChecked
		{
			get { return _isDownloadProtectionChecked; }
			set
			{
				if (Equals(_isDownloadProtectionChecked, value))
					return;

				_isDownloadProtectionChecked = value;
				NotifyPropertyChanged(nameof(IsDownloadProtectionChecked));
			}
		}

		private bool _isDownloadProtectionEnabled = true;

		public bool IsDownloadProtectionEnabled
		{
			get { return _isDownloadProtectionEnabled; }
			set
			{
				if (Equals(_isDownloadProtectionEnabled, value))
					return;

				_isDownloadProtectionEnabled = value;
				NotifyPropertyChanged(nameof(IsDownloadProtectionEnabled));
			}
		}

		private bool _isDownloadProtectionVisible = true;

		public bool IsDownloadProtectionVisible
		{
			get { return _isDownloadProtectionVisible; }
			set
			{
				if (Equals(_isDownloadProtectionVisible, value))
					return;

				_isDownloadProtectionVisible = value;
				NotifyPropertyChanged(nameof(IsDownloadProtectionVisible));
			}
		}

		private bool _isEmailNotificationChecked = true;

		public bool IsEmailNotificationChecked
		{
			get { return _isEmailNotificationChecked; }
			set
			{
				if (Equals(_isEmailNotificationChecked, value))
					return;

				_isEmailNotificationChecked = value;
				NotifyPropertyChanged(nameof(IsEmailNotificationChecked));
			}
		}

		private bool _isEmailNotificationEnabled = true;

		public bool IsEmailNotificationEnabled
		{
			get { return _isEmailNotificationEnabled; }
			set
			{
				if (Equals(_isEmailNotificationEnabled, value))
					return;

				_isEmailNotificationEnabled = value;
				NotifyPropertyChanged(nameof(IsEmailNotificationEnabled));
			}
		}

		private bool _isEmailNotificationVisible = true;

		public bool IsEmailNotificationVisible
		{
			get { return _isEmailNotificationVisible; }
			set
			{
				if (Equals(_isEmailNotificationVisible, value))
					return;

				_isEmailNotificationVisible = value;
				NotifyPropertyChanged(nameof(IsEmailNotificationVisible));
			}
		}

		private bool _isWatermarkVisible = true;

		public bool IsWatermarkVisible
		{
			get { return _isWatermarkVisible; }
			set
			{
				if (Equals(_isWatermarkVisible, value))
					return;

				_isWatermarkVisible = value;
				NotifyPropertyChanged(nameof(IsWatermarkVisible));
			}
		}

		private bool _isWatermarkChecked = true;

		public bool IsWatermarkChecked
		{
			get { return _isWatermarkChecked; }
			set
			{
				if (Equals(_isWatermarkChecked, value))
					return;

				_isWatermarkChecked = value;
				NotifyPropertyChanged(nameof(IsWatermarkChecked));
			}
		}

		/// <summary>
		/// Starts false, while IsWatermarkSupported, IsWatermarkVisible and IsWatermarkChecked all
		/// start true.
		/// </summary>
		private bool _isWatermarkAvailable;

		public bool IsWatermarkAvailable
		{
			get { return _isWatermarkAvailable; }
			set
			{
				if (Equals(_isWatermarkAvailable, value))
					return;

				_isWatermarkAvailable = value;
				NotifyPropertyChanged(nameof(IsWatermarkAvailable));
			}
		}

		private bool _isModifying = true;

		public bool IsModifying
		{
			get { return _isModifying; }
			set
			{
				if (Equals(_isModifying, value))
					return;

				_isModifying = value;
				NotifyPropertyChanged(nameof(IsModifying));
			}
		}

		/// <summary>
		/// Fixed at true and not linked to IsModifying, so changing IsModifying does not change it.
		/// </summary>
		public bool IsCreatingOrModifying { get; } = true;

		private bool _isWatermarkSupported = true;

		public bool IsWatermarkSupported
		{
			get { return _isWatermarkSupported; }
			set
			{
				if (Equals(_isWatermarkSupported, value))
					return;

				_isWatermarkSupported = value;
				NotifyPropertyChanged(nameof(IsWatermarkSupported));
			}
		}

		/// <summary>
		/// Each 16-character filler piece ends in a space, so the repeated copies read as separate
		/// words in the header.
		/// </summary>
		public string Header { get; } = $"Shared link settings of {"xxxxxxxxxxxxxxx ".Repeat(30)}";

		/// <summary>
		/// Has no initializer, so it is false. This makes FreeExpirationText and FreeOpenLimitText
		/// return an empty string here.
		/// </summary>
		public bool IsFree { get; }

		public bool IsCreateFlow { get; }

		public string UpgradeText { get; } = "xxxxxxxxxxxxxxx ".Repeat(30);

		public bool IsLiveLinkSharingSettingsPolicyInEffect { get; } = true;

		private bool _isPageViewTrackingChecked = true;

		public bool IsPageViewTrackingChecked
		{
			get { return _isPageViewTrackingChecked; }
			set
			{
				if (Equals(_isPageViewTrackingChecked, value))
					return;

				_isPageViewTrackingChecked = value;
				NotifyPropertyChanged(nameof(IsPageViewTrackingChecked));
			}
		}

		private bool _isPageViewTrackingVisible = true;

		public bool IsPageViewTrackingVisible
		{
			get { return _isPageViewTrackingVisible; }
			set
			{
				if (Equals(_isPageViewTrackingVisible, value))
					return;

				_isPageViewTrackingVisible = value;
				NotifyPropertyChanged(nameof(IsPageViewTrackingVisible));
			}
		}

		/// <summary>
		/// Nine fixed positions running 1 through 9 with no gaps or duplicates.
		/// </summary>
		public int UpgradeTextRow { get; } = 1;
		public int OpenCountRow { get; } = 2;
		public int PasswordRow { get; } = 3;
		public int WatermarkRow { get; } = 4;
		public int WhiteListRow { get; } = 5;
		public int AccessLogsRow { get; } = 6;
		public int EmailVerificationRow { get; } = 7;
		public int DownloadProtectionRow { get; } = 8;
		public int EmailNotificationRow { get; } = 9;

		/// <summary>
		/// Has no initializer, so it takes 0, the lowest of the ten row values.
		/// </summary>
		public int ExpirationRow { get; }

		public string GuiPathName { get; } = "xxxxxxxxxxxxxxx";

		/// <summary>
		/// For example, with IsFree true and ExpireDays "30", Smart.Format places "30" into
		/// LL_BasicUsersExpiration. With IsFree false, which is the case here, the result is an
		/// empty string.
		/// </summary>
		public string FreeExpirationText => IsFree ? Smart.Format(Resources.LL_BasicUsersExpiration, ExpireDays) : "";

		public string FreeOpenLimitText => IsFree ? Smart.Format(Resources.LL_BasicUsersOpenLimit, OpenCount) : "";

		/// <summary>
		/// Both error texts reuse the same repeated filler as UpgradeText.
		/// </summary>
		public string ExpireRelatedErrorText { get; } = "xxxxxxxxxxxxxxx ".Repeat(30);

		public string OpenCountRelatedErrorText { get; } = "xxxxxxxxxxxxxxx ".Repeat(30);
	}
}
