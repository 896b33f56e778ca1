/*
 * Tracks how a DRM component's setup is going and turns that into display state. Three flags
 * (inited, failed, temporarily failed), two Office flags and a failure code feed the computed
 * properties CanAck, InitingRms, RmsFailedBackground and StatusText. Each setter also raises
 * change notifications for the computed properties that read its field, so bindings re-read them.
 * Reading StatusText picks a resource string by priority. In the finished states it also sets
 * Percent to 100, and on permanent failure it sets SupportLinkText. The support command opens one
 * of two help pages, chosen by the failure code.
 */
using System;
using System.Windows.Input;
using WinGuiV5.DRM;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
	public class RmsStateViewModel : ViewModelBase
	{
		private int percent;
		public int Percent
		{
			get { return percent; }
			set
			{
				if (percent == value) return;
				percent = value;
				NotifyPropertyChanged("Percent");
			}
		}

		private ICommand mailToSupportCommand;
		public ICommand MailToSupportCommand
		{
			get { return mailToSupportCommand; }
			set
			{
				if (Equals(mailToSupportCommand, value)) return;
				mailToSupportCommand = value;
				NotifyPropertyChanged("MailToSupportCommand");
			}
		}


		private bool rmsInited;
		public bool RmsInited
		{
			get { return rmsInited; }
			set
			{
				if (rmsInited == value) return;
				rmsInited = value;
				// RmsInited is read by CanAck, InitingRms and StatusText, so those are notified
				// here. RmsFailedBackground does not read it and is not raised.
				NotifyPropertyChanged("CanAck");
				NotifyPropertyChanged("InitingRms");
				NotifyPropertyChanged("StatusText");
				NotifyPropertyChanged("RmsInited");
			}
		}

		private bool rmsFailed;
		public bool RmsFailed
		{
			get { return rmsFailed; }
			set
			{
				if (rmsFailed == value) return;
				rmsFailed = value;
				// Only this flag and NoOfficeDetected feed RmsFailedBackground, so only their
				// setters notify it.
				NotifyPropertyChanged("RmsFailedBackground");
				NotifyPropertyChanged("CanAck");
				NotifyPropertyChanged("InitingRms");
				NotifyPropertyChanged("StatusText");
				NotifyPropertyChanged("RmsFailed");
			}
		}

		private bool rmsFailedTemporarily;
		public bool RmsFailedTemporarily
		{
			get { return rmsFailedTemporarily; }
			set
			{
				if (rmsFailedTemporarily == value) return;
				rmsFailedTemporarily = value;
				NotifyPropertyChanged("CanAck");
				NotifyPropertyChanged("InitingRms");
				NotifyPropertyChanged("StatusText");
				NotifyPropertyChanged("RmsFailedTemporarily");
			}
		}

		/// <summary>
		/// A temporary failure on its own leaves this false.
		/// </summary>
		public bool RmsFailedBackground
		{
			get { return RmsFailed || NoOfficeDetected; }
		}

		private bool officeApplicationsAreOpen;
		public bool OfficeApplicationsAreOpen
		{
			get { return officeApplicationsAreOpen; }
			set
			{
				if (officeApplicationsAreOpen == value) return;
				officeApplicationsAreOpen = value;
				NotifyPropertyChanged("StatusText");
				NotifyPropertyChanged("OfficeApplicationsAreOpen");
			}
		}

		public bool CanAck
		{
			// CanAck and InitingRms are always opposites. With all three flags false, InitingRms
			// is true and CanAck is false; any one flag set flips both.
			get { return RmsInited || RmsFailed || RmsFailedTemporarily; }
		}

		public bool InitingRms
		{
			get { return !RmsInited && !RmsFailed && !RmsFailedTemporarily; }
		}

		private bool noOfficeDetected;
		public bool NoOfficeDetected
		{
			get { return noOfficeDetected; }
			set
			{
				if (noOfficeDetected == value) return;
				noOfficeDetected = value;
				NotifyPropertyChanged("RmsFailedBackground");
				NotifyPropertyChanged("StatusText");
				NotifyPropertyChanged("NoOfficeDetected");
			}
		}

		private DrmInitErrorCode drmInitFailureCode;
		public DrmInitErrorCode DrmInitFailureCode
		{
			get { return drmInitFailureCode; }
			set
			{
				if (drmInitFailureCode == value) return;
				drmInitFailureCode = value;
				NotifyPropertyChanged("StatusText");
				NotifyPropertyChanged("DrmInitFailureCode");
			}
		}

		private string optionalSupportLink;
		public string OptionalSupportLink
		{
			get { return optionalSupportLink; }
			set
			{
				if (string.Equals(optionalSupportLink, value, System.StringComparison.Ordinal)) return;
				optionalSupportLink = value;
				NotifyPropertyChanged("OptionalSupportLink");
			}
		}

		public RmsStateViewModel()
		{
			// The fields already hold these defaults, so these setters return early and raise
			// nothing. Only the command assignment, which replaces null, notifies.
			RmsFailed = false;
			RmsFailedTemporarily = false;
			Percent = 0;
			RmsInited = false;
			NoOfficeDetected = false;
			OfficeApplicationsAreOpen = false;
			DrmInitFailureCode = DrmInitErrorCode.NoError;
			MailToSupportCommand = new DelegateCommand(arg => {
				// The same five install-stage codes that convertError maps to the hotfix message
				// open the hotfix help page. Every other code, NoError included, opens the general
				// install-failed page.
				switch (DrmInitFailureCode){
					case DrmInitErrorCode.DownloadedFileIntegrityError:
					case DrmInitErrorCode.AssertError:
					case DrmInitErrorCode.ProcessStartError:
					case DrmInitErrorCode.ProcessInstallFailed:
					case DrmInitErrorCode.DownloadFileError:
						CommonUtils.NavigateToWebsite("https://help.example/faq/drm-hotfix-install-help");
						break;
					default:
						CommonUtils.NavigateToWebsite("https://help.example/faq/drm-install-failed-help");
						break;
				}
			});
		}

		private string supportLinkText;
		public string SupportLinkText
		{
			get { return supportLinkText; }
			set
			{
				if (string.Equals(supportLinkText, value, System.StringComparison.Ordinal)) return;
				supportLinkText = value;
				NotifyPropertyChanged("SupportLinkText");
			}
		}

		public string StatusText
		{
			get
			{
				// Initing
				if (!RmsInited && !RmsFailed && !RmsFailedTemporarily)
					return Resources.RmsState_Installing;

				// OK
				if (!RmsFailed && !RmsFailedTemporarily)
				{
					// Reading the success state forces Percent to 100, which raises its own
					// notification. A missing Office installation takes precedence over the
					// open-applications note.
					Percent = 100;
					if (NoOfficeDetected) return Resources.RmsModel_OfficeNeeded;
					if(OfficeApplicationsAreOpen) return Resources.RmsState_Success + " " + Resources.RmsState_OfficeApplicationsRunning;
					return Resources.RmsState_Success;
				}

				// Temporarily Failed
				if (RmsFailedTemporarily)
				{
					// This branch is checked before the permanent-failure one, so if both failure
					// flags are set, the temporary message wins.
					Percent = 100;
					return Resources.RmsState_TempError;
				}

				// Failed
				if (NoOfficeDetected) return Resources.RmsModel_OfficeNeeded;
				// On these two early returns, Percent is not forced and SupportLinkText is not
				// set.
				if (OfficeApplicationsAreOpen) return Resources.RmsState_OfficeApplicationsRunning;

				Percent = 100;
				// Every permanent failure that reaches this point sets the link text. For hotfix
				// codes, convertError sets the same text again.
				SupportLinkText = Resources.RmsModel_InitFailed_SupportPage;
				// For example, NetworkError gives the install-failed text, a space, then the
				// network text. Codes that map to an empty string leave only the trailing space.
				return Resources.RmsState_DrmInstallFailed + " " + convertError(DrmInitFailureCode);
			}
		}

		/// <summary>
		/// Convert the owner corp error code into local string.
		/// Since the DLL does not support there internationalized strings.
		/// Hack: While converting the error we can also change the link if needed.
		/// </summary>
		/// <param name="failCode"></param>
		/// <returns></returns>
		private string convertError(DrmInitErrorCode failCode)
		{
			// Returns an empty string for the listed generic codes and for any value not listed.
			switch (failCode)
			{
				case DrmInitErrorCode.NetworkError:
					return Resources.RmsModel_InitFailedNetwork;
				case DrmInitErrorCode.DownloadedFileIntegrityError:
				case DrmInitErrorCode.AssertError:
				case DrmInitErrorCode.ProcessStartError:
				case DrmInitErrorCode.ProcessInstallFailed:
				case DrmInitErrorCode.DownloadFileError:
					SupportLinkText = Resources.RmsModel_InitFailed_SupportPage;
					return Resources.RmsModel_InitFailed_HotfixInstallFailed;
				case DrmInitErrorCode.NoError:
				case DrmInitErrorCode.GeneralError:
				case DrmInitErrorCode.TempError:
				case DrmInitErrorCode.Interrupted:
				case DrmInitErrorCode.AdminRightsNotGranted:
				case DrmInitErrorCode.OfficeNotInstalled:
				case DrmInitErrorCode.TimeDifferenceError:
					return "";
				default:
					return "";
			}
		}
	}

}
