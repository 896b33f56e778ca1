/*
 * Groups every sync failure of one error kind for one TresorViewModel into a single bindable entry
 * for the GUI. The constructor takes the kind, which MapTecFileErrorToSyncError derives from a
 * core error code, and picks the localized header, description and showable/upgradable flags from
 * it. It also wires commands that select the file in the cloud browser or Explorer, open the
 * upgrade page, or reopen a lost folder. Later failures of the same kind are folded in by
 * AddOccurence and taken out by RemoveBasedOnId2. Both keep IdToName, TransferId2s,
 * FileNamesInError and ErrorFileCount in step, and the count feeds the "(n)" suffix of
 * ErrorHeader_GUI.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Zenlavo.AsyncCore.ManagedWrapper;
using Garrimex.Asyncapi.Messages;
using WinGuiV5.Model;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
	public class FilesInErrorType : ViewModelBase
	{
	    private KnownSyncFilesInErrorTypes errorCode;
        private ObservableCollection<ErrorFile> fileNamesInError;
        /// <summary>
        /// Maps each transfer id to the relative path it failed on. ShowCommand uses it to find a
        /// transfer from a path, and RemoveBasedOnId2 uses it to find the listed file for an id.
        /// </summary>
        private Dictionary<Id2, string> idToName = new Dictionary<Id2, string>();
        private string errorHeader;
        private string errorDescription;
	    private bool isUpgradableError;
        private string upgradeButtonContent;
        private ICommand upgradeCommand;
        /// <summary>
        /// Starts at 1 because the constructor stands for the first occurrence. It counts every
        /// occurrence, while FileNamesInError holds at most filesShown entries.
        /// </summary>
        private int errorFileCount = 1;
        private TresorViewModel host;
        private ICommand resolveCommand;
        private bool isTresorSyncError;
        private bool isShowable;
        private ICommand showCommand;
        /// <summary>
        /// Holds the same ids as the keys of IdToName; entries are added and removed together with
        /// them.
        /// </summary>
        private List<Id2> transferId2s = new List<Id2>();

	    /// <summary>
	    /// A null fileName records no id and lists no file. An empty fileName lists an ErrorFile
	    /// but records no id. firstAddToHost and maxFileSize are read only in the FileSizeLimit
	    /// case.
	    /// </summary>
	    public FilesInErrorType(KnownSyncFilesInErrorTypes errorCode, Error.Types.ErrorCode fromMappedErrorCode, TresorViewModel host, string fileName, bool isDir, Id2 transferId, bool firstAddToHost, bool isTresorSyncError = false, ulong maxFileSize = ulong.MaxValue, Garrimex.Asyncapi.Messages.DetailedHighlightedString protoValidationErrors = null )
	    {
	        this.IsTresorSyncError = isTresorSyncError;
            if ( !string.IsNullOrEmpty( fileName ) )
            {
                this.TransferId2s.Add( transferId );
                this.IdToName.Add( transferId, fileName );
            }
            this.IsUpgradableError = false;
            this.UpgradeButtonContent = string.Empty;
            // The command always exists, but IsUpgradableError and UpgradeButtonContent are set
            // only in the FileSizeLimit case below.
            this.UpgradeCommand = new DelegateCommand( arg => CommonUtils.NavigateToUpgradeSite( App.Current.Global, UpgradeMetricsType.UpgradeMetrics_FileSizeLimit ) );
            // Receives a relative path and takes the first stored transfer whose name matches it
            // by RelPathEquals. It asks the core for that transfer's state, then selects a
            // download in the cloud browser and a non-download locally in Explorer.
            this.ShowCommand = new AsyncDelegateCommand( async arg =>
            {
                string relPath = arg as string;
                bool isDownload = false;
                // The core query runs on a worker task, and isDownload is captured there and read
                // after the await.
                await Task.Run( async () =>
                {
                    var gotId2AndName = IdToName.First( x => CommonUtils.RelPathEquals( x.Value, relPath ) );
                    isDownload = (await ( (CoreBase)App.Current.Global.TheCore ).GetTransferStateAsync( gotId2AndName.Key, this.Host.Id ) ).Proto.Type == Garrimex.Asyncapi.Messages.TransferState.Types.Type.Download;
                } );
                if ( relPath != null )
                {
                    if ( isDownload )
                    {
                        Host.Host.OpenCloudBrowserAndSelectFileCommand.Execute( new Tuple<TresorId, string>( Host.Id, relPath ) );
                        // Exceptions from closing the issues view are swallowed, so the
                        // cloud-browser navigation already issued stands.
                        try
                        {
                            Host.CloseIssues();
                        }
                        catch {    }

                    }
                    else
                    {
                        CommonUtils.OpenExplorerAndSelectFile( MyPath.Combine( true, Host.Path, relPath ), true );
                    }
                }
            } );
            // Acts only for PathDoesNotExist, opening the tresor folder in Explorer. IsResolvable
            // additionally requires IsTresorSyncError.
            this.ResolveCommand = new DelegateCommand( arg =>
            {
                if ( ErrorCode == KnownSyncFilesInErrorTypes.PathDoesNotExist )
                {
                    Host.OpenTresorInExplorer.Execute( Host );
                }
            } );
            // The commands above read ErrorCode and Host only when executed, so assigning them
            // here is early enough.
            this.ErrorCode = errorCode;
	        this.Host = host;
            this.FileNamesInError = new ObservableCollection<ErrorFile>();
            if ( fileName != null )
            {
                this.FileNamesInError.Add( new ErrorFile( fileName, isDir, protoValidationErrors ) );
            }
            // IsShowable becomes true only for the colliding, invalid-path, permission, file-size
            // and file-locked kinds. Every other kind leaves it false.
            switch (this.ErrorCode)
	        {
                case KnownSyncFilesInErrorTypes.CollidingFilename:
                    this.ErrorHeader = Properties.Resources.FilesInError_Colliding;
                    this.ErrorDescription = Properties.Resources.FilesInError_CollidingDesc;
                    this.IsShowable = true;
                    break;
                case KnownSyncFilesInErrorTypes.InvalidRelPath:
                    this.ErrorHeader = Properties.Resources.FilesInError_InvalidFilePath;
                    this.ErrorDescription = Properties.Resources.FilesInError_InvalidFilePathDesc;
                    this.IsShowable = true;
                    break;
                case KnownSyncFilesInErrorTypes.PermissionProblem:
                    this.ErrorHeader = Properties.Resources.FilesInError_Permission;
                    this.ErrorDescription = Properties.Resources.FilesInError_PermissionDesc;
                    this.IsShowable = true;
                    break;
                case KnownSyncFilesInErrorTypes.FileSizeLimit:
	                this.IsShowable = true;
                    this.ErrorHeader = Properties.Resources.FilesInError_FileSize;
	                // Formats the size limit with CommonUtils.FormatBytes in MB. Business
	                // subscriptions end the text with "."; others get a space and a second
	                // sentence formatted with the subscription value.
	                this.ErrorDescription = SmartFormat.Smart.Format( Properties.Resources.FilesInError_FileSizeDesc1, CommonUtils.FormatBytes( maxFileSize, "MB", true ) )
	                                        + ( host.Host.Host.Subscription == UserspaceState.Types.SubscriptionType.Business ? "." : ' ' + SmartFormat.Smart.Format( Properties.Resources.FilesInError_FileSizeDesc2, host.Host.Host.Subscription ) );
	                // The balloon appears only for the first add to the host, and clicking it
	                // restores and activates the main window.
	                if ( firstAddToHost )
	                {
	                    NotifyIconManager.Instance.ShowBalloonWarning( Properties.Resources.FilesInError_FileSizeBalloonHeader, SmartFormat.Smart.Format( Properties.Resources.FilesInError_FileSizeBalloonText, Host.Name ), () =>
	                    {
	                        App.Current.MainWindow.ShowWindow();
	                        App.Current.MainWindow.Activate();
	                    }, false );
	                }
	                // Only non-Business subscriptions are offered the upgrade button.
	                if ( host.Host.Host.Subscription != UserspaceState.Types.SubscriptionType.Business )
	                {
	                    IsUpgradableError = true;
	                    UpgradeButtonContent = Properties.Resources.FilesInError_FileSizeUpgrade;
	                }
	                break;
	            case KnownSyncFilesInErrorTypes.StorageLimit:
	                this.ErrorHeader = Properties.Resources.FilesInError_Storage;
	                this.ErrorDescription = Properties.Resources.FilesInError_StorageDesc;
	                break;
                case KnownSyncFilesInErrorTypes.PathDoesNotExist:
	                this.ErrorHeader = Properties.Resources.FilesInError_PathLost;
	                this.ErrorDescription = Properties.Resources.FilesInError_PathLostDesc;
	                break;
                case KnownSyncFilesInErrorTypes.DiskFull:
	                this.ErrorHeader = Properties.Resources.FilesInError_DiskFull;
	                this.ErrorDescription = Properties.Resources.FilesInError_DiskFullDesc;
	                break;
                case KnownSyncFilesInErrorTypes.NetworkPathDetected:
	                this.ErrorHeader = Properties.Resources.FilesInError_NetworkDrive;
	                this.ErrorDescription = Properties.Resources.FilesInError_NetworkDriveDesc;
	                break;
                case KnownSyncFilesInErrorTypes.FileLocked:
                    this.IsShowable = true;
                    this.ErrorHeader = Properties.Resources.FilesInError_FileOpen;
                    this.ErrorDescription = Properties.Resources.FilesInError_FileOpenDesc;
                    break;
                case KnownSyncFilesInErrorTypes.Unknown:
                    this.ErrorHeader = Properties.Resources.FilesInError_Unknown;
                    // The mapped core code's name goes into the text, so the user sees which
                    // unmapped error occurred.
                    this.ErrorDescription = SmartFormat.Smart.Format( Properties.Resources.FilesInError_UnknownDesc, fromMappedErrorCode.ToString() );
                    break;
	            // Any kind not listed above, such as NoError, gets the generic unknown text.
	            default:
                    this.ErrorHeader = Properties.Resources.FilesInError_Unknown;
                    this.ErrorDescription = Properties.Resources.FilesInError_UltraUnknownDesc;
	                break;
	        }
	    }

        public KnownSyncFilesInErrorTypes ErrorCode
	    {
	        get { return this.errorCode; }
	        // Also notifies ErrorHeader_GUI and IsResolvable, because both are computed from
	        // ErrorCode.
	        set
	        {
	            if ( this.errorCode == value )
	            {
	                return;
	            }
                this.errorCode = value;
                this.NotifyPropertyChanged( "ErrorHeader_GUI" );
                this.NotifyPropertyChanged( "IsResolvable" );
	            this.NotifyPropertyChanged( "ErrorCode" );
	        }
	    }

        /// <summary>
        /// ExceedingFileSizeLimit becomes FileSizeLimit only for non-tresor errors whose theTrueTEC
        /// lacks "SyncNotEnoughDiskSpace"; otherwise it becomes DiskFull. theTrueTEC is read only
        /// in that case and only when isTresorSyncError is false. FileLocked becomes
        /// PathDoesNotExist for tresor-level errors. None, WrongParameter and
        /// TransferHasBeenStopped mean NoError, and any unlisted code means Unknown.
        /// </summary>
        public static KnownSyncFilesInErrorTypes MapTecFileErrorToSyncError( Error.Types.ErrorCode errorCode, string theTrueTEC, bool isTresorSyncError = false )
        {
            switch(errorCode)
            {
                case Error.Types.ErrorCode.AlreadyExists:
                    return KnownSyncFilesInErrorTypes.CollidingFilename;
                case Error.Types.ErrorCode.AccessDenied:
                    return KnownSyncFilesInErrorTypes.PermissionProblem;
                case Error.Types.ErrorCode.ExceedingFileSizeLimit:
                    if ( !isTresorSyncError && !theTrueTEC.Contains( "SyncNotEnoughDiskSpace" ) )
	                {
	                    return KnownSyncFilesInErrorTypes.FileSizeLimit;
	                }
                    return KnownSyncFilesInErrorTypes.DiskFull;
                case Error.Types.ErrorCode.ExceedingStorageLimit:
                    return KnownSyncFilesInErrorTypes.StorageLimit;
                case Error.Types.ErrorCode.InvalidPath:
                    return KnownSyncFilesInErrorTypes.InvalidRelPath;
                case Error.Types.ErrorCode.FileLocked:
                    if ( !isTresorSyncError )
                    {
                        return KnownSyncFilesInErrorTypes.FileLocked;
                    }
                    return KnownSyncFilesInErrorTypes.PathDoesNotExist;
                case Error.Types.ErrorCode.None:
                case Error.Types.ErrorCode.WrongParameter:
                case Error.Types.ErrorCode.TransferHasBeenStopped:
                    return KnownSyncFilesInErrorTypes.NoError;
                default:
                    return KnownSyncFilesInErrorTypes.Unknown;
            }
        }

	    public ObservableCollection<ErrorFile> FileNamesInError
	    {
	        get { return this.fileNamesInError; }
	        set
	        {
	            if ( Equals( this.fileNamesInError, value ) )
	            {
	                return;
	            }
	            this.fileNamesInError = value;
	            this.NotifyPropertyChanged( "FileNamesInError" );
	        }
	    }

	    private Dictionary<Id2, string> IdToName
	    {
	        get { return this.idToName; }
	        set
	        {
	            if ( Equals( this.idToName, value ) )
	            {
	                return;
	            }
	            this.idToName = value;
	            this.NotifyPropertyChanged( "IdToName" );
	        }
	    }

        public string ErrorHeader
	    {
            get { return this.errorHeader; }
	        set
	        {
	            if ( this.errorHeader == value )
	            {
	                return;
	            }
                this.errorHeader = value;
                this.NotifyPropertyChanged( "ErrorHeader_GUI" );
	            this.NotifyPropertyChanged( "ErrorHeader" );
	        }
	    }

        /// <summary>
        /// Appends the occurrence count, so header "X" with ErrorFileCount 3 shows "X (3)".
        /// Path-lost, network-drive, disk-full and invalid-path kinds show the bare header.
        /// </summary>
        public string ErrorHeader_GUI
        {
            get
            {
                if ( ErrorCode != KnownSyncFilesInErrorTypes.PathDoesNotExist && ErrorCode!=KnownSyncFilesInErrorTypes.NetworkPathDetected
                    && ErrorCode != KnownSyncFilesInErrorTypes.DiskFull && ErrorCode!=KnownSyncFilesInErrorTypes.InvalidRelPath && ErrorCode!=KnownSyncFilesInErrorTypes.InvalidRelPath)
                {
                    return ErrorHeader + " (" + this.ErrorFileCount + ")";
                }
                return ErrorHeader;
            }
        }

        public string ErrorDescription
	    {
            get { return this.errorDescription; }
	        set
	        {
	            if ( this.errorDescription == value )
	            {
	                return;
	            }
                this.errorDescription = value;
                this.NotifyPropertyChanged( "ErrorDescription_GUI" );
	            this.NotifyPropertyChanged( "ErrorDescription" );
	        }
	    }

        public bool IsUpgradableError
	    {
	        get { return this.isUpgradableError; }
	        set
	        {
	            if ( this.isUpgradableError == value )
	            {
	                return;
	            }
	            this.isUpgradableError = value;
	            this.NotifyPropertyChanged( "IsUpgradableError" );
	        }
	    }

        public string UpgradeButtonContent
	    {
	        get { return this.upgradeButtonContent; }
	        set
	        {
	            if ( this.upgradeButtonContent == value )
	            {
	                return;
	            }
	            this.upgradeButtonContent = value;
	            this.NotifyPropertyChanged( "UpgradeButtonContent" );
	        }
	    }

	    public ICommand UpgradeCommand
	    {
	        get { return this.upgradeCommand; }
	        set
	        {
                if (Equals(this.upgradeCommand, value))
	            {
	                return;
	            }
	            this.upgradeCommand = value;
                this.NotifyPropertyChanged("UpgradeCommand");
	        }
	    }

        /// <summary>
        /// Mirrors ErrorDescription; the ErrorDescription setter raises the change notification for
        /// it.
        /// </summary>
        public string ErrorDescription_GUI
        {
            get { return ErrorDescription; }
        }

	    public virtual int ErrorFileCount
	    {
	        get { return this.errorFileCount; }
	        // Also notifies ErrorHeader_GUI, whose text includes the count.
	        set
	        {
	            if ( this.errorFileCount == value )
	            {
	                return;
	            }
	            this.errorFileCount = value;
                this.NotifyPropertyChanged( "ErrorHeader_GUI" );
	            this.NotifyPropertyChanged( "ErrorFileCount" );
	        }
	    }

        /// <summary>
        /// Static and shared by all instances, so each error kind is logged at most once per
        /// process, whichever instance first reaches filesLog.
        /// </summary>
        private static HashSet<KnownSyncFilesInErrorTypes> loggedErrors = new HashSet<KnownSyncFilesInErrorTypes>();

        /// <summary>
        /// Returns false without changes when the name is already listed or the id already
        /// recorded. Otherwise it records the id (non-empty names only), counts the occurrence and
        /// lists the file while fewer than filesShown are listed. It returns true only when a file
        /// was added to the list. Example: at the 201st occurrence the count becomes 201, the list
        /// stays at 200, and the call returns false.
        /// </summary>
        internal bool AddOccurence( string fileName, Id2 transferId, bool isDir, Garrimex.Asyncapi.Messages.DetailedHighlightedString protoValidationErrors = null )
        {
            if ( this.FileNamesInError.Contains( getFile(fileName) ) || this.IdToName.ContainsKey( transferId ) )
            {
                return false;
            }
            if (!string.IsNullOrEmpty(fileName) && !IdToName.ContainsKey(transferId))
            {
                this.IdToName.Add( transferId, fileName );
                this.TransferId2s.Add( transferId );
            }
            this.ErrorFileCount++;
            // Logging failures are swallowed so they cannot stop the occurrence from being
            // recorded.
            try
	        {
	            if ( ErrorFileCount >= filesLog && !loggedErrors.Contains( ErrorCode ) )
	            {
	                loggedErrors.Add( ErrorCode );
                    App.Current.Logger.LogError( string.Format( "More than {0} items in {1}!", filesLog, ErrorCode ) );
	            }
	        }
	        catch
	        {
	        }
            // A null name is still counted but never listed.
            if ( fileName == null )
            {
                return false;
            }
            if (this.FileNamesInError.Count < filesShown)
            {
                this.FileNamesInError.Add(new ErrorFile(fileName, isDir, protoValidationErrors));
                return true;
            }
            return false;
        }

	    /// <summary>
	    /// An unknown id returns true without changes. Otherwise it drops the id, its name and its
	    /// listed file and decrements the count. It returns true when the count falls to zero or
	    /// any collection is empty. Example: with two ids, the first removal returns false and the
	    /// second returns true.
	    /// </summary>
	    public bool RemoveBasedOnId2( Id2 id )
	    {
	        if ( !this.IdToName.ContainsKey( id ) )
	        {
	            return true;
	        }
	        var name = this.IdToName[id];
	        this.ErrorFileCount--;
	        // If the name was never listed because the cap was reached, getFile yields null and
	        // nothing is removed from the list.
	        this.FileNamesInError.Remove( getFile( name ) );
	        this.TransferId2s.Remove( id );
	        this.IdToName.Remove( id );
	        if ( this.ErrorFileCount <= 0 || !this.FileNamesInError.Any() || this.IdToName.Count == 0 || this.TransferId2s.Count == 0 )
	        {
	            return true;
	        }
	        return false;
	    }

	    /// <summary>
	    /// Matches by exact string equality on Name and returns null when no listed file has that
	    /// name.
	    /// </summary>
	    private ErrorFile getFile(string name)
	    {
	        return FileNamesInError.FirstOrDefault( x => x.Name == name );
	    }

	    public bool ContainsKey( Id2 id )
	    {
	        return IdToName.ContainsKey( id );
	    }

        private TresorViewModel Host
	    {
	        get { return this.host; }
	        set
	        {
	            if ( Equals( this.host, value ) )
	            {
	                return;
	            }
	            this.host = value;
	            this.NotifyPropertyChanged( "Host" );
	        }
	    }

        /// <summary>
        /// True only for tresor-level path-lost errors, the one case ResolveCommand acts on.
        /// </summary>
        public bool IsResolvable
	    {
	        get { return IsTresorSyncError && this.ErrorCode == KnownSyncFilesInErrorTypes.PathDoesNotExist; }
	    }

	    public ICommand ResolveCommand
	    {
	        get { return this.resolveCommand; }
	        set
	        {
                if (Equals(this.resolveCommand, value))
	            {
	                return;
	            }
	            this.resolveCommand = value;
                this.NotifyPropertyChanged("ResolveCommand");
	        }
	    }

        public bool IsTresorSyncError
	    {
	        get { return this.isTresorSyncError; }
	        set
	        {
	            if ( this.isTresorSyncError == value )
	            {
	                return;
	            }
	            this.isTresorSyncError = value;
                this.NotifyPropertyChanged( "IsResolvable" );
	            this.NotifyPropertyChanged( "IsTresorSyncError" );
	        }
	    }

	    public bool IsShowable
	    {
	        get { return this.isShowable; }
	        set
	        {
	            if ( this.isShowable == value )
	            {
	                return;
	            }
	            this.isShowable = value;
	            this.NotifyPropertyChanged( "IsShowable" );
	        }
	    }

	    public ICommand ShowCommand
	    {
	        get { return this.showCommand; }
	        set
	        {
	            if ( Equals( this.showCommand, value ) )
	            {
	                return;
	            }
	            this.showCommand = value;
	            this.NotifyPropertyChanged( "ShowCommand" );
	        }
	    }

	    public List<Id2> TransferId2s
	    {
	        get { return this.transferId2s; }
	        set
	        {
	            if ( Equals( this.transferId2s, value ) )
	            {
	                return;
	            }
	            this.transferId2s = value;
	            this.NotifyPropertyChanged( "TransferId2s" );
	        }
	    }

	    /// <summary>
	    /// filesShown caps the visible list. filesLog is the occurrence count that triggers the
	    /// one-time log entry per kind.
	    /// </summary>
	    private const int filesShown = 200;
	    private const int filesLog = 500;
	}
}
