/*
 * Holds sample values for the invite-merge status dialog: an email, a name and a message template.
 * Each setter returns early when the value is unchanged under ordinal comparison; otherwise it
 * stores the value and notifies under the property's own name.
 */
using System;
using WinGuiV5.Properties;
using WinGuiV5.ViewModel.Share;

namespace WinGuiV5.ViewModel.DesignTime
{
	internal class ShareDomainInvitationMergeStatusDialogViewModelDesignTime : ShareDomainInvitationMergeStatusDialogViewModel
	{
		private string _email = "jane.doe@company.example";

		public string Email
		{
			get { return _email; }
			set
			{
				if (string.Equals(_email, value, StringComparison.Ordinal)) return;

				_email = value;
				NotifyPropertyChanged(nameof(Email));
			}
		}

		/// <summary>
		/// This field backs the Tresor property, so notifications use nameof(Tresor), not the
		/// field's name.
		/// </summary>
		private string _teamName = "JaneDoe Main Treos";

		public string Tresor
		{
			get { return _teamName; }
			set
			{
				if (string.Equals(_teamName, value, StringComparison.Ordinal)) return;

				_teamName = value;
				NotifyPropertyChanged(nameof(Tresor));
			}
		}

		/// <summary>
		/// Reads the resource string once, when the instance is created, so later changes to the
		/// resource culture do not update this template.
		/// </summary>
		private string _messageTemplate = Resources.InviteMerge_StatusUpdateDialog_MessageUnknownError;

		public string MessageTemplate
		{
			get { return _messageTemplate; }
			set
			{
				if (string.Equals(_messageTemplate, value, StringComparison.Ordinal)) return;

				_messageTemplate = value;
				NotifyPropertyChanged(nameof(MessageTemplate));
			}
		}
	}
}
