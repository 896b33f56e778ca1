/*
 * Backs a placeholder entry in a cloud browser listing where the user types the name of a new
 * folder, or of a top-level item when the tresor id is the default value. The constructor wires
 * the commands and prepares list and grid icons chosen by that same root test. A name containing a
 * newline runs CreateAsync. CreateAsync validates the name, reuses an existing directory of that
 * name if one is found, or creates it through the core service, then sends FolderCreated. Escape
 * or an empty name sends CancelFolderCreation instead, and IsCreating blocks overlapping runs.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using ManagedWrapper = global::Zenlavo.AsyncCore.ManagedWrapper;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using static WinGuiV5.ExtensionMethods;
using WinGuiV5.MessengerMessages;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Services;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.PathUtilities;

namespace WinGuiV5.ViewModel.CloudItemViewModels
{
	public class CreateFolderViewModel: ViewModelBase, ICloudBrowserItemViewModel, ISelectedContentOperator
	{
		protected readonly ICoreService _coreService;
		private readonly Lazy<ImageSource> _iconList;
		private readonly Lazy<ImageSource> _iconGrid;

		public virtual ManagedWrapper.TresorId TresorId { get; }

		public virtual string RelPath { get; }
		public bool IsTrash
		{
			get
			{
				return false;
			}
		}
		public bool IsSelected
		{
			get { return _isSelected; }
			set
			{
				if (_isSelected == value)
					return;

				_isSelected = value;
				NotifyPropertyChanged();
			}
		}

		public string AutomationId { get; }

		public bool CanBeSelected
		{
			get { return true; }
		}
		public bool IsV3 { get; }

		public bool IsListView { get; }

		public bool IsNew
		{
			get { return IsV3; }
		}

		public bool IsSubfolderAvailable => true;

		public ImageSource IconList => _iconList.Value;

		public ImageSource IconGrid => _iconGrid.Value;

		/// <summary>
		/// Same default-id test the constructor uses to pick the root icon, so true means a
		/// top-level item is being created rather than a subfolder.
		/// </summary>
		public bool IsRoot => this.TresorId == default(ManagedWrapper.TresorId);

		public bool IsDropHovered
		{
			get { return false; }
			set
			{
				if (IsDropHovered == value)
					return;
				NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// Starts with the localized default name, and the item starts selected.
		/// </summary>
		private string _name = Properties.Resources.NewFolder_DefaultName;

		private bool _isSelected = true;

		public CreateFolderViewModel(ManagedWrapper.TresorId tresorId, string parentRelPath, bool isV3 = false, bool isListView = true)
		{
			TresorId = tresorId;
			RelPath = parentRelPath;
			_coreService = SimpleIoc.Default.GetInstance<ICoreService>();
			
			CreateCommand = new AsyncDelegateCommand(CreateAsync);
			PreviewKeyDownCommand = new DelegateCommand(PreviewKeyDown);
			NameTextBoxIsVisibleChangedCommand = new DelegateCommand(NameTextBoxIsVisibleChanged);

			IsV3 = isV3;
			IsListView = isListView;

			// The root icon tag depends only on isV3, while the subfolder tag depends on the
			// tresor and parent path.
			bool isTresorCreation = tresorId == default(ManagedWrapper.TresorId);
			string folderImageTag = isTresorCreation ? SubfolderUtil.GetCreateRootFolderImageTag(isV3) : SubfolderUtil.GetCreateFolderImageTag(tresorId, parentRelPath);
			// Lazy defers building the image until IconList or IconGrid is first read.
			_iconList = new Lazy<ImageSource>(() =>
				new MarkupExtensions.MultiDpiExtension(ImagePathList(folderImageTag)).MyProvideValue());
			_iconGrid = new Lazy<ImageSource>(() =>
				new MarkupExtensions.MultiDpiExtension(ImagePathGrid(folderImageTag)).MyProvideValue());
		}

		public string Name
		{
			get { return _name; }
			set
			{
				if (string.Equals(_name, value, StringComparison.Ordinal))
					return;

				// A newline means the text box received Enter, so the text is not stored and
				// creation runs with the name held so far.
				if (value.Contains(Environment.NewLine))
				{
					CreateCommand.Execute(null);
					return;
				}

				_name = value;
				NotifyPropertyChanged();
			}
		}

		protected void CancelCreation()
		{
			MessengerInstance.Send(new CancelFolderCreation());
		}

		private void PreviewKeyDown(object arg)
		{
			var keyEventArgs = arg as KeyEventArgs;
			if (keyEventArgs == null)
				return;

			// Setting IsCreating first makes any later CreateAsync call return at its first check;
			// only CreateAsync resets it.
			if (keyEventArgs.Key == Key.Escape)
			{
				IsCreating = true;
				CancelCreation();
			}
		}
		private static void NameTextBoxIsVisibleChanged(object arg)
		{
			var textBox = arg as TextBox;
			if (textBox == null)
				return;

			// Selecting all the text lets typing replace the default name at once.
			textBox.SelectAll();
			textBox.Focus();
		}

		private bool _isCreating;

		public bool IsCreating
		{
			get { return _isCreating; }
			set
			{
				if (_isCreating == value)
					return;

				_isCreating = value;
				NotifyPropertyChanged();
			}
		}

		protected virtual async Task CreateAsync(object arg)
		{
			// Re-entry guard: a second Enter while validation or creation is awaited does nothing.
			if (IsCreating)
				return;

			IsCreating = true;

			// This return comes before the try block, so IsCreating stays true after cancelling.
			if (string.IsNullOrEmpty(Name))
			{
				CancelCreation();
				return;
			}

			try
			{
				var validatorService = SimpleIoc.Default.GetInstance<IValidatorService>();
				var errorMessage = await validatorService.ValidateFolderNameAsync(Name, null, RelPath);
				// A non-null message means the name is invalid; finally resets IsCreating so the
				// user can edit and retry.
				if (errorMessage != null)
				{
					ToastManager.Instance.ShowToastNotification(errorMessage, MessageBoxIconTypes.Error);
					return;
				}

				var relPath = RelPathUtils.Combine(RelPath, Name);
				var list = await _coreService.Core.GetDirectoryChildrenAsync(TresorId, RelPath);
				// Case-insensitive match: typing "Docs" where "docs" exists sends FolderCreated
				// for "Docs" without creating anything.
				if (list.Result.Child.Any(file => file.IsDirectory && string.Equals(file.Name, Name, StringComparison.OrdinalIgnoreCase) ))
				{
					MessengerInstance.Send(new FolderCreated(TresorId, relPath));
					return;
				}

				await _coreService.Core.CreateDirectoryAsync(TresorId, relPath);

				ToastManager.Instance.ShowToastNotification(Properties.Resources.Toast_FolderCreated.FormatSmart(Name), MessageBoxIconTypes.Success);
				MessengerInstance.Send(new FolderCreated(TresorId, relPath));
			}
			catch
			{
				// Any exception from validation, listing or creation lands here; no FolderCreated
				// is sent.
				ToastManager.Instance.ShowToastNotification(Smart.Format(Properties.Resources.CloudBrowser_FolderCreationFailed, Name), MessageBoxIconTypes.Error);
			}
			finally
			{
				IsCreating = false;
			}
		}

		private ICommand _createCommand;

		public CloudBrowserGroupType GroupType
		{
			get
			{
				// Only a root item under type sorting gets a type-specific group (V3 or old), so
				// it sorts among folders of its kind; all others use NewFolder.
				return IsRoot && App.Current.Global.GlobalSpecificData.SortMode == SortType.type ?
					IsV3 ? CloudBrowserGroupType.FolderNewType : CloudBrowserGroupType.FolderOldType :
					CloudBrowserGroupType.NewFolder;
			}
		}

		/// <summary>
		/// Fixed sort keys, because the placeholder has no real name, path, date or size.
		/// </summary>
		public string NameSorting => string.Empty;

		public string PathSorting => string.Empty;

		public long ModificationDateSorting => 0;

		public uint SharingSorting => 0;

		public ulong SizeSorting => 0;

		public bool LockSorting => false;

		public bool IsFirstSorting => true;

		public string DataLocationSorting => string.Empty;

		public ICommand CreateCommand
		{
			get { return _createCommand; }
			protected set
			{
				if (Equals(_createCommand, value))
					return;

				_createCommand = value;
				NotifyPropertyChanged();
			}
		}

		public ICommand PreviewKeyDownCommand { get; }

		public ICommand NameTextBoxIsVisibleChangedCommand { get; }

		public void HandleDoubleClick()
		{
		}

		public SelectedContentType GetContentType() => SelectedContentType.CreateFolder;

		/// <summary>
		/// For tag "abc" this gives "../Images/simpleview/win-abc-list.png"; the grid variant ends
		/// in "-grid.png".
		/// </summary>
		protected static string ImagePathList(string name)
		{
			return @"../Images/simpleview/win-" + name + @"-list.png";
		}

		protected static string ImagePathGrid(string name)
		{
			return @"../Images/simpleview/win-" + name + @"-grid.png";
		}

		public Enums.CanCopyResult CanCopy()
		{
			// Copy and move checks report this entry as a fake item.
			return Enums.CanCopyResult.IsFakeItem;
		}
		public Enums.CanMoveResult CanMove()
		{
			return Enums.CanMoveResult.IsFakeItem;
		}

		public ICommand OpenDetailsMoreContextMenuCommand { get; }
		public void OpenDetailsMoreContextMenu()
		{
		}
	}
}
