/*
 * A WPF view model for one sign request row. It wraps a LiveLinkState and turns it into bindable
 * properties: the derived status, display dates, the signer list, which actions are visible, and
 * status icons. Update swaps in a new state, rebuilds Signers, resets the cached icons and raises
 * change notifications for everything that depends on the state. The commands do not act
 * themselves; each one forwards this item to the ISignRequestHost passed to the constructor. A
 * visited flag combines with the status to decide whether the row is highlighted.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.MarkupExtensions;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.Observables;
using SmartFormat;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Utilities.AsyncApiExtensions;
using System;
using System.Windows;

namespace WinGuiV5.ViewModel.SignRequest
{
	/// <summary>
	/// Every state-derived getter reads InnerItem, so the constructor must assign it through Update
	/// before any binding reads the item.
	/// </summary>
	public class SignRequestItemViewModel : DialogViewModel, ISelectedContentOperator
	{
		public static class Types
		{
			/// <summary>
			/// The values are not stored; Status derives them from InnerItem each time it is read.
			/// </summary>
			public enum Status
			{
				Closed,
				Pending,
				Signed,
				Finalizing
			}
		}

		// Immutable fields
		public Id LinkId { get; }
		public TresorId TresorId { get; }

		// Mutable fields
		private LiveLinkState innerItem;
		public ObservableCollectionFast<SignerViewModel> Signers { get; } = new ObservableCollectionFast<SignerViewModel>();

		// private
		private readonly TresorState _tresorState;
		private readonly UserspaceState _userspaceState;
		private readonly ISignRequestHost _host;
		private bool isVisited;

		/// <summary>
		/// Equals stops notifications when the same state is assigned again. Update still rebuilds
		/// Signers in that case.
		/// </summary>
		private LiveLinkState InnerItem
		{
			get => innerItem;
			set
			{
				if (Equals(innerItem, value)) return;
				innerItem = value;
				RaiseInnerItemMembers();
			}
		}

		/// <summary>
		/// IsMarked is raised along with IsVisited because IsMarked reads this flag. After
		/// construction only UpdateVisitedState changes it, and it can only set it to true.
		/// </summary>
		private bool IsVisited
		{
			get => isVisited;
			set
			{
				if (isVisited == value) return;
				isVisited = value;
				NotifyPropertyChanged("IsMarked");
				NotifyPropertyChanged("IsVisited");
			}
		}

		// Inner properties
		public string FileName => InnerItem.FileName;
		public string RelPath => InnerItem.RelPath;
		public string Url => InnerItem.Url;

		public bool IsStateActive => InnerItem.IsActive();
		public bool IsStateExpired => InnerItem.IsExpired();
		public bool IsStateInactive => InnerItem.IsInactive();

		/// <summary>
		/// Any one of three conditions is enough: simple document signing is enabled for the user
		/// space, the current user created the request, or the current user owns the tresor.
		/// </summary>
		public bool CanInteractWithSignRequest =>
			_userspaceState.IsSimpleDocumentSigningEnabled() || InnerItem.Creator.IsMe || _tresorState.IsOwner();

		public bool CanInactivate => CanInteractWithSignRequest && InnerItem.CanInactivate;
		public bool CanRemove => CanInteractWithSignRequest && InnerItem.CanRemove;

		public bool IsStatusClosed => Status == Types.Status.Closed;
		public bool IsStatusPending => Status == Types.Status.Pending;
		public bool IsStatusSigned => Status == Types.Status.Signed;
		public bool IsStatusFinalizing => Status == Types.Status.Finalizing;


		/// <summary>
		/// Pending and Closed apply until everyone has signed, depending on whether the link is
		/// still active. After that, Signed or Finalizing depends on whether signing is finalized.
		/// For example, a request that is fully signed but not finalized reports Finalizing.
		/// </summary>
		public Types.Status Status
		{
			get
			{
				if (!IsSignedByAll)
					return IsStateActive ? Types.Status.Pending : Types.Status.Closed;
				return IsFinalized ? Types.Status.Signed : Types.Status.Finalizing;
			}
		}

		public bool IsQualifiedType => InnerItem.EsignType == LiveLinkState.Types.EsignType.Qes;

		public string Type => IsQualifiedType ? Resources.SignRequest_QES_Short : Resources.SignRequest_SES_Short;

		public string TypeTooltip =>
			IsQualifiedType ? Resources.SignRequest_QES_Longer : Resources.SignRequest_SES_Longer;


		public string DatabaseId => InnerItem.DatabaseId;

		public bool IsFinalized => InnerItem.IsDocumentSigningFinalized;

		public bool IsExpirationDateSet => InnerItem.IsExpirationDateSet;
		/// <summary>
		/// A RealExpirationDate of 0 means no close date is recorded.
		/// </summary>
		public bool HasRealExpirationDate => InnerItem.RealExpirationDate != default(int);
		public bool HasExpirationOrCloseDate => IsExpirationDateSet || HasRealExpirationDate;

		public long CreationDate => InnerItem.CreationDate;

		/// <summary>
		/// An actual close date takes priority over the planned expiration date.
		/// </summary>
		public long ExpirationOrCloseDate => HasRealExpirationDate ? InnerItem.RealExpirationDate : ExpirationDate;

		/// <summary>
		/// long.MaxValue is larger than any real timestamp, so an unset date sorts after every set
		/// date in ascending order. Display code checks IsExpirationDateSet first and never formats
		/// this value.
		/// </summary>
		public long ExpirationDate => IsExpirationDateSet ? InnerItem.ExpirationDate : long.MaxValue;

		public string CreationDateToDisplay =>
			DateTimeFormatter.ToYearMonthDayWithShortStringButWithoutDayName(CreationDate.ToDateTime());

		public string CreationDateTooltip =>
			DateTimeFormatter.ToYearMonthDayHourMinuteWithShortStringButWithoutDayName(CreationDate.ToDateTime());

		public string ExpirationOrCloseDateToDisplay => HasExpirationOrCloseDate
			? DateTimeFormatter.ToYearMonthDayWithShortStringButWithoutDayName(ExpirationOrCloseDate.ToDateTime())
			// ReSharper disable once AssignNullToNotNullAttribute
			: Resources.LinkViewModel_ExpirationDateText_Unlimited;

		public string ExpirationDateToDisplay => IsExpirationDateSet
			? DateTimeFormatter.ToYearMonthDayWithShortStringButWithoutDayName(ExpirationDate.ToDateTime())
			// ReSharper disable once AssignNullToNotNullAttribute
			: Resources.LinkViewModel_ExpirationDateText_Unlimited;

		public string ExpirationOrCloseDateWithTimeToDisplay => HasExpirationOrCloseDate
			? DateTimeFormatter.ToYearMonthDayHourMinuteWithShortStringButWithoutDayName(
				ExpirationOrCloseDate.ToDateTime())
			// ReSharper disable once AssignNullToNotNullAttribute
			: Resources.LinkViewModel_ExpirationDateText_Unlimited;

		public string Creator => InnerItem.Creator.GetDisplayName();

		public bool IsCreatedByMe => InnerItem.Creator.IsMe;

		public string ExpirationDateTooltip
		{
			get
			{
				// The checks run in a fixed order, so an expired request gets the expired text
				// even if a close date or a planned date also exists.
				if (IsStateExpired) return Resources.SignRequest_CloseDateTooltip_Expired.FormatSmart(ExpirationOrCloseDateWithTimeToDisplay);
				if (HasRealExpirationDate) return Resources.SignRequest_CloseDateTooltip_Closed.FormatSmart(ExpirationOrCloseDateWithTimeToDisplay);
				if (InnerItem.IsExpirationDateSet) return Resources.SignRequest_CloseDateTooltip_Pending.FormatSmart(ExpirationOrCloseDateWithTimeToDisplay);
				return Resources.SignRequest_CloseDateTooltip_PendingUnlimited;
			}
		}

		/// <summary>
		/// &amp;&amp; binds tighter than ||. The row is marked when the user can sign, when
		/// everyone has signed and the status is Signed, or when the link expired while the status
		/// is Closed.
		/// </summary>
		private bool NeedToBeMarked => CanYouSign || IsSignedByAll && IsStatusSigned || IsStateExpired && IsStatusClosed;
		public bool IsMarked => NeedToBeMarked && !IsVisited;

		/// <summary>
		/// This reads Signers, which Update rebuilds after InnerItem is set. That is why Update
		/// raises CanYouSign and its dependents a second time.
		/// </summary>
		public bool CanYouSign => IsStatusPending && Signers.Any(signer => signer.IsMe && !signer.HasSigned);

		public bool IsSignedByAll => InnerItem.IsFullySigned();

		// Right Click CSI
		public bool IsCategoryOpenAndNeedToSign => IsStatusPending && CanYouSign;
		public bool IsCategoryOpenAndNotNeedToSign => IsStatusPending && !CanYouSign;
		public bool IsCategoryClosedAndSignedAndActive => IsStatusSigned && IsStateActive;
		public bool IsCategoryClosedAndSignedAndNotActive => IsStatusSigned && !IsStateActive;
		public bool IsCategoryClosedAndNotSigned => IsStatusClosed;

		// Actions CSI
		public bool IsSignRequestActionVisible => IsCategoryOpenAndNeedToSign;
		public bool IsViewDetailsActionVisible =>
			IsCategoryClosedAndSignedAndActive || IsCategoryClosedAndSignedAndNotActive || IsCategoryClosedAndNotSigned;

		public bool IsDownloadActionVisible => IsCategoryClosedAndSignedAndNotActive;
		public bool IsGoToDestinationFolderActionVisible => IsCategoryClosedAndSignedAndNotActive;
		public bool IsViewSignersActionVisible =>
			IsCategoryOpenAndNeedToSign || IsCategoryOpenAndNotNeedToSign || IsCategoryClosedAndNotSigned;

		public bool IsCopyLinkToClipboardActionVisible =>
			IsCategoryOpenAndNeedToSign || IsCategoryOpenAndNotNeedToSign || IsCategoryClosedAndSignedAndActive;

		public bool IsEmailActionVisible => IsCategoryOpenAndNotNeedToSign || IsCategoryClosedAndSignedAndActive;
		public bool IsAccessLogsActionVisible => IsCategoryClosedAndNotSigned;

		// Other
		public bool CanDeletePermanently => _host.CanDeletePermanently;

		// Signer
		public string Signer
		{
			get
			{
				// If the current user is a signer, the result is "You" plus the count of others.
				// For example, three signers including the user gives "You & " followed by the
				// text formatted with 2. Otherwise a single signer is shown by email and any other
				// count, including 0, goes through the signers format.
				if (Signers.Any(user => user.IsMe))
					return Resources.Misc_You +
					       (Signers.Count > 1 ? " & " + Resources.SignRequest_OtherSigners.FormatSmart(Signers.Count - 1) : "");
				return Signers.Count == 1 ? Signers.FirstOrDefault()?.Email : Resources.SignRequest_Signers.FormatSmart(Signers.Count);
			}
		}

		// Status Extension
		public string StatusToDisplay
		{
			get
			{
				// The chain ends with an empty string, which is returned only for a Status value
				// outside the four enum members.
				if (Status == Types.Status.Pending) return Resources.SignRequest_Status_Pending;
				if (Status == Types.Status.Signed) return Resources.SignRequest_Status_Signed;
				if (Status == Types.Status.Finalizing) return Resources.SignRequest_Status_Finalizing;
				if (Status == Types.Status.Closed) return Resources.SignRequest_Status_Closed;
				return "";
			}
		}
		
		public string StatusTooltip
		{
			get
			{
				if (Status == Types.Status.Pending) return Resources.SignRequest_Status_Pending_Tooltip;
				if (Status == Types.Status.Signed) return Resources.SignRequest_Status_Signed_Tooltip;
				if (Status == Types.Status.Finalizing) return Resources.SignRequest_Status_Finalizing_Tooltip;
				if (Status == Types.Status.Closed) return Resources.SignRequest_Status_Closed_Tooltip;
				// The fallback uses StatusToDisplay, so an unmatched status gives an empty
				// tooltip.
				return StatusToDisplay;
			}
		}

		// Icon extension

		private readonly ResettableLazy<ImageSource> _iconSmall;
		private readonly ResettableLazy<ImageSource> _iconLarge;

		public ImageSource IconSmall => _iconSmall.Value;
		public ImageSource IconLarge => _iconLarge.Value;

		// Commands

		public ICommand CopyLinkCommand { get; }
		public ICommand EmailLinkCommand { get; }
		public ICommand ShowDetailedAccessLogsCommand { get; }
		public ICommand GoToSignedDocumentCommand { get; }
		public ICommand ShowSignersCommand { get; }
		public ICommand SignRequestCommand { get; }
		public ICommand DownloadCommand { get; }
		public ICommand ShowDetailsCommand { get; }
		public ICommand GoToDestinationFolderCommand { get; }
		public ICommand CloseSignRequestCommand { get; }
		public ICommand RevokeCommand { get; }
		public ICommand DeleteCommand { get; }
		public ICommand ContextMenuCommand { get; }
		public ICommand DoubleClickCommand { get; }

		public SignRequestItemViewModel(
			Id linkId, TresorId tresorId, LiveLinkState liveLinkState,
			TresorState tresorState, UserspaceState userspaceState, bool isVisited,
			ISignRequestHost host
		)
		{
			LinkId = linkId;
			TresorId = tresorId;
			
			// This is set before the state is assigned, so the first notifications already see the
			// correct visited flag.
			IsVisited = isVisited;

			_tresorState = tresorState;
			_userspaceState = userspaceState;
			_host = host;

			// The lazies must exist before Update runs, because Update calls Reset on them.
			_iconSmall = new ResettableLazy<ImageSource>(() => new MultiDpiExtension(ImagePath(Status, true)).MyProvideValue());
			_iconLarge = new ResettableLazy<ImageSource>(() => new MultiDpiExtension(ImagePath(Status, false)).MyProvideValue());

			Update(liveLinkState);
			// This runs after Update because the HasSigned sort direction depends on
			// IsStatusPending, which needs InnerItem.
			SetupSortDescriptions();

			EmailLinkCommand = new DelegateCommand(_ => host.EmailLinkAction(this));
			CopyLinkCommand = new DelegateCommand(_ => host.CopyLinkAction(this));
			SignRequestCommand = new DelegateCommand(_ => host.SignRequestAction(this));
			GoToDestinationFolderCommand = new DelegateCommand(_ => host.GoToDestinationFolderAction(this));
			CloseSignRequestCommand = new DelegateCommand(_ => host.CloseSignRequestAction(this));
			ShowDetailsCommand = new DelegateCommand(_ => host.ShowDetailsAction(this));
			DownloadCommand = new DelegateCommand(_ => host.DownloadAction(this));
			DeleteCommand = new DelegateCommand(_ => host.DeleteAction(this));
			RevokeCommand = new DelegateCommand(_ => host.RevokeAction(this));
			// When invoked from a routed event, the event is marked handled so it does not bubble
			// further. The dialog is closed before the host opens the signers view.
			ShowSignersCommand = new DelegateCommand(a => {
				if (a is RoutedEventArgs e) e.Handled = true;
				CloseDialog();
				host.ShowSignersAction(this);
			});
			GoToSignedDocumentCommand = new DelegateCommand(_ => {
				CloseDialog();
				host.GoToDestinationFolderAction(this);
			});
			ShowDetailedAccessLogsCommand = new DelegateCommand(_ => {
				CloseDialog();
				host.ShowDetailedAccessLogsAction(this);
			});
			// The command parameter is cast directly to Usage, so the binding must pass a Usage
			// value.
			ContextMenuCommand = new DelegateCommand(usage => host.ContextMenuAction(this, (Usage) usage));
			DoubleClickCommand = new DelegateCommand(DoubleClickAction);

		}

		/// <summary>
		/// Only one action runs, in priority order: sign, then details, then signers. A Finalizing
		/// request matches none of these, so a double click does nothing after the event is marked
		/// handled.
		/// </summary>
		private void DoubleClickAction(object a)
		{
			if (a is RoutedEventArgs e) e.Handled = true;
			
			if (IsSignRequestActionVisible)
			{
				_host.SignRequestAction(this);
				return;
			}

			if (IsViewDetailsActionVisible)
			{
				_host.ShowDetailsAction(this);
				return;
			}
			
			if (IsViewSignersActionVisible)
			{
				_host.ShowSignersAction(this);
				return;
			}
		}

		public void UpdateVisitedState()
		{
			IsVisited = true;
		}

		/// <summary>
		/// These notifications cover the properties that read InnerItem directly or through other
		/// getters, so bindings refresh after the state is replaced.
		/// </summary>
		private void RaiseInnerItemMembers()
		{
			// Property names are raised as plain strings to keep this list short.
			NotifyPropertyChanged("FileName");
			NotifyPropertyChanged("RelPath");
			NotifyPropertyChanged("Url");
			NotifyPropertyChanged("IsStateActive");
			NotifyPropertyChanged("Status");
			NotifyPropertyChanged("IsStatusClosed");
			NotifyPropertyChanged("NeedToBeMarked");
			NotifyPropertyChanged("IsMarked");
			NotifyPropertyChanged("IsCategoryClosedAndNotSigned");
			NotifyPropertyChanged("IsViewDetailsActionVisible");
			NotifyPropertyChanged("IsViewSignersActionVisible");
			NotifyPropertyChanged("IsAccessLogsActionVisible");
			NotifyPropertyChanged("IsStatusPending");
			NotifyPropertyChanged("CanYouSign");
			NotifyPropertyChanged("IsCategoryOpenAndNeedToSign");
			NotifyPropertyChanged("IsSignRequestActionVisible");
			NotifyPropertyChanged("IsCopyLinkToClipboardActionVisible");
			NotifyPropertyChanged("IsCategoryOpenAndNotNeedToSign");
			NotifyPropertyChanged("IsEmailActionVisible");
			NotifyPropertyChanged("IsStatusSigned");
			NotifyPropertyChanged("IsCategoryClosedAndSignedAndActive");
			NotifyPropertyChanged("IsCategoryClosedAndSignedAndNotActive");
			NotifyPropertyChanged("IsDownloadActionVisible");
			NotifyPropertyChanged("IsGoToDestinationFolderActionVisible");
			NotifyPropertyChanged("IsStatusFinalizing");
			NotifyPropertyChanged("StatusToDisplay");
			NotifyPropertyChanged("StatusTooltip");
			NotifyPropertyChanged("IsStateExpired");
			NotifyPropertyChanged("ExpirationDateTooltip");
			NotifyPropertyChanged("IsStateInactive");
			NotifyPropertyChanged("CanInteractWithSignRequest");
			NotifyPropertyChanged("CanInactivate");
			NotifyPropertyChanged("CanRemove");
			NotifyPropertyChanged("IsQualifiedType");
			NotifyPropertyChanged("Type");
			NotifyPropertyChanged("TypeTooltip");
			NotifyPropertyChanged("DatabaseId");
			NotifyPropertyChanged("IsFinalized");
			NotifyPropertyChanged("IsExpirationDateSet");
			NotifyPropertyChanged("HasExpirationOrCloseDate");
			NotifyPropertyChanged("ExpirationOrCloseDateToDisplay");
			NotifyPropertyChanged("ExpirationOrCloseDateWithTimeToDisplay");
			NotifyPropertyChanged("ExpirationDate");
			NotifyPropertyChanged("ExpirationOrCloseDate");
			NotifyPropertyChanged("ExpirationDateToDisplay");
			NotifyPropertyChanged("HasRealExpirationDate");
			NotifyPropertyChanged("CreationDate");
			NotifyPropertyChanged("CreationDateToDisplay");
			NotifyPropertyChanged("CreationDateTooltip");
			NotifyPropertyChanged("Creator");
			NotifyPropertyChanged("IsCreatedByMe");
			NotifyPropertyChanged("IsSignedByAll");
			NotifyPropertyChanged("InnerItem");
		}

		public void Update(LiveLinkState liveLinkState)
		{
			// The state is assigned first because the signer construction below reads
			// InnerItem.EmailWhitelist, InnerItem.SignedByEmail and IsStatusPending.
			InnerItem = liveLinkState;

			// Signers is cleared and refilled from scratch instead of being updated in place.
			Signers.Clear();
			// Each whitelist entry becomes one signer. It has signed if any SignedByEmail entry
			// matches it, and it is the current user if it matches the user space email. Both
			// comparisons use invariant culture and ignore case.
			Signers.AddRange(
				InnerItem.EmailWhitelist.EmailOrDomain.Select(emailSigner => new SignerViewModel(
					emailSigner,
					InnerItem.SignedByEmail.Any(emailSigned => emailSigned.EqualsInvariantCultureIgnoreCase(emailSigner)),
					emailSigner.EqualsInvariantCultureIgnoreCase(_userspaceState.Email),
					IsStatusPending
				))
			);

			_iconSmall.Reset();
			_iconLarge.Reset();

			// The icons are raised here because the lazies were just reset and bindings must read
			// them again.
			NotifyPropertyChanged("IconSmall");
			NotifyPropertyChanged("IconLarge");

			// Signer text and the visibility flags that depend on CanYouSign are raised again now
			// that Signers holds the new entries.
			NotifyPropertyChanged("Signer");
			NotifyPropertyChanged("CanYouSign");
			NotifyPropertyChanged("IsMarked");
			NotifyPropertyChanged("IsCategoryOpenAndNeedToSign");
			NotifyPropertyChanged("IsCategoryOpenAndNotNeedToSign");
			NotifyPropertyChanged("IsSignRequestActionVisible");
			NotifyPropertyChanged("IsViewSignersActionVisible");
			NotifyPropertyChanged("IsCopyLinkToClipboardActionVisible");
			NotifyPropertyChanged("IsEmailActionVisible");
		}

		public SelectedContentType GetContentType() => SelectedContentType.SignRequestLink;

		/// <summary>
		/// Live sorting re-sorts the view when signer properties change, not only when items are
		/// added. The current user's entry comes first. While pending, unsigned signers come before
		/// signed ones (false sorts before true); otherwise signed signers come first. Email breaks
		/// any remaining ties.
		/// </summary>
		public void SetupSortDescriptions()
		{
			var view = (ListCollectionView)CollectionViewSource.GetDefaultView(Signers);
			// IsLiveSorting is set to true.
			view.IsLiveSorting = true;
			// Clearing first lets the method run again without stacking duplicate sort
			// descriptions.
			view.SortDescriptions.Clear();
			view.SortDescriptions.Add(new SortDescription("IsMe", ListSortDirection.Descending));
			view.SortDescriptions.Add(new SortDescription("HasSigned", IsStatusPending ? ListSortDirection.Ascending : ListSortDirection.Descending));
			view.SortDescriptions.Add(new SortDescription("Email", ListSortDirection.Ascending));
		}

		private static string ImagePath(Types.Status status, bool isSmall)
		{
			// There are only two images. Closed and Finalizing both use the pending image. For
			// example, Finalizing with isSmall true gives "../Images/signrequest/pending.png".
			var statusString = (status == Types.Status.Signed ? Types.Status.Signed : Types.Status.Pending).ToString().ToLower();
			return isSmall ? "../Images/signrequest/" + statusString + ".png" : "../Images/signrequest/details-bar-" + statusString + ".png";
		}
	}

	/// <summary>
	/// Builds items from hand-made states for the designer. The host is null, so nothing that
	/// reaches the host can run here.
	/// </summary>
	public class SignRequestItemViewModelDesignTime : SignRequestItemViewModel
	{
		/// <summary>
		/// Three addresses are whitelisted and two have signed, including the address set as the
		/// user's email. That means the user's entry counts as signed, and Signer shows "You" plus
		/// two others.
		/// </summary>
		public SignRequestItemViewModelDesignTime() : 
			base(
				0, 0, new LiveLinkState { 
					CreationDate = DateTime.Now.ToUnixTime() - 1000, 
					ExpirationDate = DateTime.Now.ToUnixTime(),
					IsExpirationDateSet = true,
					State = LiveLinkState.Types.State.ExpirationSet, 
					FileName = "almafa.txt",
					EmailWhitelist = new LiveLinkState.Types.EmailWhitelist{EmailOrDomain = { "alma@fa.example", "korte@fa.example", "me@me.example" } },
					SignedByEmail = { "alma@fa.example", "me@me.example" }
				},
				new TresorState(), new UserspaceState{ Email = "me@me.example" }, false, null ) { }

		public SignRequestItemViewModelDesignTime(LiveLinkState liveLinkState, string emailMy) :
			base(
				0, 
				0, 
				liveLinkState, 
				new TresorState(), 
				new UserspaceState {Email = emailMy}, 
				false, 
				null 
			) {}
	}

	/// <summary>
	/// Shared column widths, stored as static fields that can be changed rather than constants.
	/// </summary>
	public static class ConstSignRequest
	{
		public static int ColumnWidthName = 53;
		public static int ColumnWidthCloseDate = 90;
		public static int ColumnWidthCreateDate = 90;
		public static int ColumnWidthCreator = 80;
		public static int ColumnWidthStatus = 70;
		public static int ColumnWidthSigner = 95;
		public static int ColumnWidthSignerShowAll = 90;
		public static int ColumnWidthType = 75;

		/// <summary>
		/// ColumnWidthAll is a separate value; it is not computed from the widths above.
		/// </summary>
		public static int ColumnWidthAll = 583;
	}
}
