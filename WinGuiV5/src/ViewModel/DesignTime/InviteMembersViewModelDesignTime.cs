/*
 * Supplies sample values for the invite-members view so a designer can show the domain-invitation
 * layout. It has a sample organization name and email, plus flags that select which parts of the
 * view appear. Each setter returns early when the value is unchanged; otherwise it stores the
 * value and raises NotifyPropertyChanged from the base class.
 */
using System;
using WinGuiV5.Commands;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.Share;

namespace WinGuiV5.ViewModel.DesignTime
{
	internal class InviteMembersViewModelDesignTime : InviteMembersViewModel
	{
		private string _domainOrganization = "Sample Co";

		public string DomainOrganization
		{
			get { return _domainOrganization; }
			set
			{
				// An ordinal comparison means any change in the characters, including case, counts
				// as a new value.
				if (string.Equals(_domainOrganization, value, StringComparison.Ordinal))
					return;

				_domainOrganization = value;
				NotifyPropertyChanged(nameof(DomainOrganization));
			}
		}

		private string _domainInvitedEmail = "jane.doe@company.example";

		public string DomainInvitedEmail
		{
			get { return _domainInvitedEmail; }
			set
			{
				if (string.Equals(_domainInvitedEmail, value, StringComparison.Ordinal))
					return;

				_domainInvitedEmail = value;
				NotifyPropertyChanged(nameof(DomainInvitedEmail));
			}
		}

		private bool _isInviteToDomainLeftChecked = true;

		public bool IsInviteToDomainLeftChecked
		{
			get { return _isInviteToDomainLeftChecked; }
			set
			{
				// Compares the two bools directly with ==, which has the same effect as the Equals
				// guard used for the string properties.
				if (value == _isInviteToDomainLeftChecked)
					return;

				_isInviteToDomainLeftChecked = value;
				NotifyPropertyChanged(nameof(IsInviteToDomainLeftChecked));
			}
		}

		/// <summary>
		/// Starts false, so the view shows the single-member case.
		/// </summary>
		private bool _isMoreThanOnePossibleMember;

		public bool IsMoreThanOnePossibleMember
		{
			get { return _isMoreThanOnePossibleMember; }
			set
			{
				if (value == _isMoreThanOnePossibleMember)
					return;

				_isMoreThanOnePossibleMember = value;
				NotifyPropertyChanged(nameof(IsMoreThanOnePossibleMember));
			}
		}

		private bool _isInvitationLinkMode = true;

		public bool IsInvitationLinkMode
		{
			get { return _isInvitationLinkMode; }
			set
			{
				if (value == _isInvitationLinkMode)
					return;

				_isInvitationLinkMode = value;
				NotifyPropertyChanged(nameof(IsInvitationLinkMode));
			}
		}

		/// <summary>
		/// Starts false, so the success state is not shown unless it is set.
		/// </summary>
		private bool _isDomainInvitationSucceed;

		public bool IsDomainInvitationSucceed
		{
			get { return _isDomainInvitationSucceed; }
			set
			{
				if (value == _isDomainInvitationSucceed)
					return;

				_isDomainInvitationSucceed = value;
				NotifyPropertyChanged(nameof(IsDomainInvitationSucceed));
			}
		}

		private bool _isInviteToDomainTurnedOn = true;

		public bool IsInviteToDomainTurnedOn
		{
			get { return _isInviteToDomainTurnedOn; }
			set
			{
				if (value == _isInviteToDomainTurnedOn)
					return;

				_isInviteToDomainTurnedOn = value;
				NotifyPropertyChanged(nameof(IsInviteToDomainTurnedOn));
			}
		}
	}
}
