/*
 * Fills in the text and flags of an error or warning message about encrypted links, picking the
 * header, body and button captions from the error type and, for some types, from the error code.
 * Both parameterized constructors end in the same initializer, and one of them first derives the
 * size-limit text and a business flag from the userspace state. IsUpgradableOkay ends up true only
 * for a monthly-limit error on a non-business subscription. An upgrade command is created for
 * every accepted type.
 */
using System;
using System.Windows.Input;
using Garrimex.Asyncapi.Messages;
using WinGuiV5.Model;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
	public class EncryptedErrorMessageViewModel : ViewModelBase
	{
		private bool isError;
		private bool isWarning;
		private string errorHeader;
		private string errorText;
		private string closeText;
		private string okText;
		/// <summary>
		/// Marks the one case where the okay button stands for upgrading instead of closing.
		/// </summary>
		private bool isUpgradableOkay;
		private ICommand upgradeCommand;

		public bool IsError
		{
			get { return isError; }
			set
			{
				if (isError == value)
					return;
				isError = value;
				NotifyPropertyChanged("IsError");
			}
		}

		public bool IsWarning
		{
			get { return isWarning; }
			set
			{
				if (isWarning == value)
					return;
				isWarning = value;
				NotifyPropertyChanged("IsWarning");
			}
		}

		public string ErrorHeader
		{
			get { return errorHeader; }
			set
			{
				if (string.Equals(errorHeader, value, StringComparison.Ordinal))
					return;
				errorHeader = value;
				NotifyPropertyChanged("ErrorHeader");
			}
		}

		public string ErrorText
		{
			get { return errorText; }
			set
			{
				if (string.Equals(errorText, value, StringComparison.Ordinal))
					return;
				errorText = value;
				NotifyPropertyChanged("ErrorText");
			}
		}

		public string CloseText
		{
			get { return closeText; }
			set
			{
				if (string.Equals(closeText, value, StringComparison.Ordinal))
					return;
				closeText = value;
				NotifyPropertyChanged("CloseText");
			}
		}

		public string OkText
		{
			get { return okText; }
			set
			{
				if (string.Equals(okText, value, StringComparison.Ordinal))
					return;
				okText = value;
				NotifyPropertyChanged("OkText");
			}
		}

		public bool IsUpgradableOkay
		{
			get { return isUpgradableOkay; }
			set
			{
				if (isUpgradableOkay == value)
					return;
				isUpgradableOkay = value;
				NotifyPropertyChanged("IsUpgradableOkay");
			}
		}

		public ICommand UpgradeCommand
		{
			get { return upgradeCommand; }
			set
			{
				if (Equals(upgradeCommand, value))
					return;
				upgradeCommand = value;
				NotifyPropertyChanged("UpgradeCommand");
			}
		}

		[Obsolete("This method sohuld not be used, use parametered constructor instead.")]
		public EncryptedErrorMessageViewModel()
		{
			IsError = true;
			IsWarning = false;
			ErrorHeader = Properties.Resources.EncryptedLinkErrorMessage_BigFile;
			ErrorText = Properties.Resources.EncryptedLinkErrorMessage_BigFileDesc + " 100 MB";
			OkText = Properties.Resources.MessageBox_Close;
			CloseText = "";
		}

		public EncryptedErrorMessageViewModel(EncryptedErrorType type, Error.Types.ErrorCode error, UserspaceState userspaceState)
		{
			// The size limit is formatted in MB; isBusiness is true only for the Business
			// subscription type.
			initialize(type,
				CommonUtils.FormatBytes(userspaceState.MaximumLiveLinkFileSize, "MB", true),
				userspaceState.SubscriptionType == UserspaceState.Types.SubscriptionType.Business,
				error);
		}

		public EncryptedErrorMessageViewModel(EncryptedErrorType type, string fileSizeLimit, bool isBusiness, Error.Types.ErrorCode error)
		{
			initialize(type, fileSizeLimit, isBusiness, error);
		}

		private void initialize(EncryptedErrorType type, string fileSizeLimit, bool isBusiness, Error.Types.ErrorCode error)
		{
			// Reset first so that only the monthly-limit, non-business branch can turn it on.
			IsUpgradableOkay = false;
			switch (type)
			{
				// The FileSize, MonthlyLimit and PolicyConflict branches ignore the error code.
				case EncryptedErrorType.FileSize:
					IsError = true;
					IsWarning = false;
					ErrorHeader = WinGuiV5.Properties.Resources.EncryptedLinkErrorMessage_BigFile;
					ErrorText = WinGuiV5.Properties.Resources.EncryptedLinkErrorMessage_BigFileDesc + " " + fileSizeLimit;
					OkText = WinGuiV5.Properties.Resources.MessageBox_Close;
					CloseText = "";
					break;
				case EncryptedErrorType.MonthlyLimit:
					IsError = true;
					IsWarning = false;
					ErrorHeader = WinGuiV5.Properties.Resources.EncryptedLinkErrorMessage_Limit;
					ErrorText = WinGuiV5.Properties.Resources.EncryptedLinkErrorMessage_LimitDesc;
					// Non-business users get an upgrade caption on okay and close as a second
					// button; business users get close on okay only, with an empty close caption.
					if (!isBusiness)
					{
						IsUpgradableOkay = true;
						OkText = WinGuiV5.Properties.Resources.EncryptedLinkErrorMessage_LimitUpgrade;
						CloseText = WinGuiV5.Properties.Resources.MessageBox_Close;
					}
					else
					{
						OkText = WinGuiV5.Properties.Resources.MessageBox_Close;
						CloseText = "";
					}
					break;
				case EncryptedErrorType.PolicyConflict:
					IsError = true;
					IsWarning = false;
					ErrorHeader = WinGuiV5.Properties.Resources.EncryptedLinkErrorMessage_Policy;
					ErrorText = WinGuiV5.Properties.Resources.EncryptedLinkErrorMessage_PolicyDesc;
					OkText = WinGuiV5.Properties.Resources.MessageBox_Close;
					CloseText = "";
					break;
				// The only type shown as a warning rather than an error. TooLarge and NetworkError
				// get their own body text, other codes a generic one, and okay offers a retry.
				case EncryptedErrorType.UploadFailed:
					IsError = false;
					IsWarning = true;
					ErrorHeader = WinGuiV5.Properties.Resources.EncryptedLinkErrorMessage_UploadFailed;
					switch (error)
					{
						case Error.Types.ErrorCode.TooLarge:
							ErrorText = WinGuiV5.Properties.Resources.EncryptedLinkErrorMessage_UploadFailedBig;
							break;
						case Error.Types.ErrorCode.NetworkError:
							ErrorText = WinGuiV5.Properties.Resources.EncryptedLinkErrorMessage_UploadFailedNet;
							break;
						default:
							ErrorText = WinGuiV5.Properties.Resources.EncryptedLinkErrorMessage_UploadFailedUnknown;
							break;
					}
					OkText = WinGuiV5.Properties.Resources.MessageBox_TryAgain;
					CloseText = WinGuiV5.Properties.Resources.MessageBox_Close;
					break;
				case EncryptedErrorType.EarlyCheckError:
					IsError = true;
					IsWarning = false;
					// Every inner branch below overwrites this header, including the default, so
					// it never survives to the display.
					ErrorHeader = WinGuiV5.Properties.Resources.EncryptedLinkErrorMessage_EarlyCheck_Header;
					switch (error)
					{
						case Error.Types.ErrorCode.TooLarge:
							ErrorHeader = WinGuiV5.Properties.Resources.EncryptedLinkErrorMessage_EarlyCheck_TooBig;
							ErrorText = WinGuiV5.Properties.Resources.EncryptedLinkErrorMessage_EarlyCheck_TooBigDesc + " " + fileSizeLimit;
							OkText = WinGuiV5.Properties.Resources.MessageBox_Close;
							CloseText = "";
							break;
						case Error.Types.ErrorCode.PolicyViolation:
							ErrorHeader = WinGuiV5.Properties.Resources.EncryptedLinkErrorMessage_Policy;
							ErrorText = WinGuiV5.Properties.Resources.EncryptedLinkErrorMessage_PolicyDesc;
							OkText = WinGuiV5.Properties.Resources.MessageBox_Close;
							CloseText = "";
							break;
						// Unknown and network failures share one message and are the only
						// early-check cases that offer a retry next to close.
						case Error.Types.ErrorCode.UnknownError:
						case Error.Types.ErrorCode.NetworkError:
							ErrorHeader = WinGuiV5.Properties.Resources.EncryptedLinkErrorMessage_EarlyCheck_Unknown;
							ErrorText = WinGuiV5.Properties.Resources.EncryptedLinkErrorMessage_EarlyCheck_UnknownDesc;
							OkText = WinGuiV5.Properties.Resources.MessageBox_TryAgain;
							CloseText = WinGuiV5.Properties.Resources.MessageBox_Close;
							break;
						default:
							ErrorHeader = WinGuiV5.Properties.Resources.EncryptedLinkErrorMessage_EarlyCheck_UltraUnknown;
							ErrorText = WinGuiV5.Properties.Resources.EncryptedLinkErrorMessage_EarlyCheck_UltraUnknownDesc;
							OkText = WinGuiV5.Properties.Resources.MessageBox_Close;
							CloseText = "";
							break;
					}
					break;
				default:
					// An unlisted type throws before UpgradeCommand is assigned.
					throw new ArgumentOutOfRangeException("type", "Unknown EncryptedErrorType!");
			}

			// Created for every accepted type; it opens the upgrade page and reports the
			// shared-file-limit metric.
			UpgradeCommand = new AsyncDelegateCommand(async (arg) =>
			{
				await CommonUtils.NavigateToUpgradeSite(App.Current.Global, UpgradeMetricsType.UpgradeMetrics_SharedFileLimit);
			});
		}
	}
}
