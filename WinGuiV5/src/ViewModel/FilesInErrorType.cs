/*
 * Builds the view-model for sync issues grouped by error kind: each FilesInErrorType holds one
 * KnownSyncFilesInErrorTypes category together with the files that hit it, and ErrorFile describes
 * one such file. The constructor reads tresor and userspace state from the core service cache. It
 * registers the first occurrence and picks header, description and flags from the error code.
 * AddOccurence and RemoveBasedOnId2 then keep the shown files, the counter, the transfer id list
 * and the id-to-name map moving together. MapTecFileErrorToSyncError turns core error codes into
 * these categories, and a static set shared by all groups limits a log message to one per
 * category.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.WpfExtensions;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// One file or folder entry in an error group. Equality and hash use Name alone, so
    /// ObservableCollection Contains and Remove treat entries with the same Name as the same item.
    /// Name must not be null, because both members dereference it.
    /// </summary>
    public class ErrorFile
    {
        public string Name { get; }

        /// <summary>
        /// Only the name of the file, without its path
        /// </summary>
        public string OnlyName => MyPath.GetFileName(Name, false);

        /// <summary>
        /// Display text; the constructor falls back to Name when no GUI name is given.
        /// </summary>
        public string GuiName { get; }

        /// <summary>
        /// Per-part validity of the path; it may be null when no validation details were supplied.
        /// </summary>
        public DetailedHighlightedString Highlights { get; set; }

        /// <summary>
        /// Chooses between the OS exception text and the validity descriptions. OS text wins only
        /// when highlights are missing or every part is Valid. Otherwise the descriptions of the
        /// invalid parts are joined in order.
        /// </summary>
        public string DetailedErrorMessage
        {
            get
            {
                // Example: OsExceptionInfo is set and one part is TooLong; the OS text is skipped
                // and the validity text is used instead.
                if (!String.IsNullOrEmpty(OsExceptionInfo) && (Highlights?.Part == null || Highlights.Part.All(x => x.Validity == DetailedHighlightedString.Types.Validity.Valid)))
                {
                    return OsExceptionInfo;
                }

                // A non-zero count implies Highlights is non-null, since HighlightsGui returns an
                // empty list otherwise.
                if (HighlightsGui.Count > 0)
                {
                    // remove the first ", "
                    var msg = HighlightsGui.Select(x => x.Item2).Where(x => x != DetailedHighlightedString.Types.Validity.Valid)
                        .Aggregate("", (accumulator, piece) => accumulator + ", " + ValidityToString(piece));
                    // Trace: parts [Valid, TooLong, ReservedName] aggregate to ", <too long>,
                    // <reserved>", and Substring(2) drops the leading separator. When all parts
                    // are Valid, msg stays "" and is returned as is.
                    if (msg.Length > 2)
                    {
                        return msg.Substring(2);
                    }
                    return msg;
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Turns a validity value into localized text. Valid yields "" but is filtered out before
        /// this is called; values not listed fall back to the generic unknown text.
        /// </summary>
        private static String ValidityToString(DetailedHighlightedString.Types.Validity validity)
        {
            switch (validity)
            {
                case DetailedHighlightedString.Types.Validity.Valid:
                    return "";
                case DetailedHighlightedString.Types.Validity.InvalidCharacters:
                    return Resources.ErrorFile_InvalidCharacter;
                case DetailedHighlightedString.Types.Validity.TooLong:
                    return Resources.ErrorFile_TooLong;
                case DetailedHighlightedString.Types.Validity.ReservedName:
                    return Resources.ErrorFile_ValidityToString_Reserved_name;
                case DetailedHighlightedString.Types.Validity.UnexpectedItem:
                    return Resources.ErrorFile_Unexpected;
                default:
                    return Resources.ErrorFile_Unknown;
            }
        }

        /// <summary>
        /// Builds a new list on every read, pairing each part's text with its validity in the
        /// original order. It is empty when Highlights is null or has no parts.
        /// </summary>
        public IList<Tuple<String, DetailedHighlightedString.Types.Validity>> HighlightsGui
        {
            get
            {
                var r = new List<Tuple<String, DetailedHighlightedString.Types.Validity>>();
                if (Highlights == null || Highlights.Part.Count == 0)
                {
                    return r;
                }
                foreach (var f in Highlights.Part)
                {
                    r.Add(new Tuple<string, DetailedHighlightedString.Types.Validity>(f.Part_, f.Validity));
                }
                return r;
            }
        }

        public bool IsDirectory { get; set; }

        public string OsExceptionInfo { get; }

        /// <summary>
        /// Loaded once in the constructor from the name and directory flag; later changes to
        /// IsDirectory do not refresh it.
        /// </summary>
        public System.Windows.Media.ImageSource FileImage { get; }

        public ErrorFile(String name, bool isDir, DetailedHighlightedString high = null, String guiName = null, string osExceptionInfo = null)
        {
            Name = name;
            GuiName = guiName ?? name;
            Highlights = high;
            IsDirectory = isDir;
            OsExceptionInfo = osExceptionInfo;
            // The icon lookup uses the raw name, not GuiName, so an entry whose GUI name is the
            // tresor name still asks with the empty path.
            FileImage = FsFileViewModel.TryGetSmallImageOrDefault(name, isDir);
        }

        public override int GetHashCode() => Name.GetHashCode();

        public override bool Equals(Object obj)
        {
            var other = obj as ErrorFile;
            if (other == null)
            {
                return false;
            }
            // string.Equals is ordinal and case-sensitive, so names differing only in case are
            // different entries.
            return other.Name.Equals(Name);
        }

        /// <summary>
        /// Returns GuiName so that bindings showing the object directly display the friendly name.
        /// </summary>
        public override string ToString() => GuiName;
    }

    /// <summary>
    /// One error category of one tresor, with the files affected, a total count that can exceed the
    /// shown list, and commands to show, resolve or upgrade.
    /// </summary>
    public class FilesInErrorType : ViewModelBase
    {
        /// <summary>
        /// Tresor and userspace protos are taken from the core service cache once in the
        /// constructor; IsResolvable and the ShowCommand path lookup read _tresorState later.
        /// </summary>
        private readonly TresorState _tresorState;
        private readonly UserspaceState _userspaceState;

        private KnownSyncFilesInErrorTypes etype;

        public KnownSyncFilesInErrorTypes ErrorCode
        {
            get { return etype; }
            // ErrorHeaderGui and both IsResolvable flags are computed from ErrorCode, so their
            // change notifications are raised here as well.
            set
            {
                if (etype == value)
                {
                    return;
                }
                etype = value;
                NotifyPropertyChanged("ErrorHeaderGui");
                NotifyPropertyChanged("IsResolvable");
                NotifyPropertyChanged("IsResolvableButReaderInTresor");
                NotifyPropertyChanged("ErrorCode");
            }
        }

        private ObservableCollection<ErrorFile> fileNamesInError;

        /// <summary>
        /// Entries shown to the user; AddOccurence stops adding after FilesShown entries, so this
        /// can be shorter than ErrorFileCount.
        /// </summary>
        public ObservableCollection<ErrorFile> FileNamesInError
        {
            get { return fileNamesInError; }
            set
            {
                if (Equals(fileNamesInError, value))
                {
                    return;
                }
                fileNamesInError = value;
                NotifyPropertyChanged("FileNamesInError");
            }
        }

        /// <summary>
        /// Maps each transfer id to its relative file name. Only non-empty names are stored, and
        /// ShowCommand, ContainsKey and RemoveBasedOnId2 read it.
        /// </summary>
        private Dictionary<Id2, string> idToName = new Dictionary<Id2, string>();

        private Dictionary<Id2, string> IdToName
        {
            get { return idToName; }
            set
            {
                if (Equals(idToName, value))
                {
                    return;
                }
                idToName = value;
                NotifyPropertyChanged("IdToName");
            }
        }

        private string eheader;

        public string ErrorHeader
        {
            get { return eheader; }
            set
            {
                if (string.Equals(eheader, value, StringComparison.Ordinal))
                {
                    return;
                }
                eheader = value;
                NotifyPropertyChanged("ErrorHeaderGui");
                NotifyPropertyChanged("ErrorHeader");
            }
        }

        /// <summary>
        /// For the four listed codes the header is shown alone; for any other code the count is
        /// appended, e.g. header "X" with 3 files becomes "X (3)".
        /// </summary>
        public string ErrorHeaderGui
        {
            get
            {
                return (ErrorCode == KnownSyncFilesInErrorTypes.PathDoesNotExist || ErrorCode == KnownSyncFilesInErrorTypes.NetworkPathDetected
                         || ErrorCode == KnownSyncFilesInErrorTypes.DiskFull || ErrorCode == KnownSyncFilesInErrorTypes.InvalidRelPath)
                        ? ErrorHeader : $"{ErrorHeader} ({ErrorFileCount})";
            }
        }

        private string _errorDesc;

        public string ErrorDescription
        {
            get { return _errorDesc; }
            set
            {
                if (string.Equals(_errorDesc, value, StringComparison.Ordinal))
                {
                    return;
                }
                _errorDesc = value;
                NotifyPropertyChanged("ErrorDescription");
            }
        }

        private bool isUpgradableError;

        public bool IsUpgradableError
        {
            get { return isUpgradableError; }
            set
            {
                if (isUpgradableError == value)
                {
                    return;
                }
                isUpgradableError = value;
                NotifyPropertyChanged("IsUpgradableError");
            }
        }


        private string upgradeButtonContent;

        public string UpgradeButtonContent
        {
            get { return upgradeButtonContent; }
            set
            {
                if (string.Equals(upgradeButtonContent, value, StringComparison.Ordinal))
                {
                    return;
                }
                upgradeButtonContent = value;
                NotifyPropertyChanged("UpgradeButtonContent");
            }
        }


        private ICommand upgradeCommand;

        public ICommand UpgradeCommand
        {
            get { return upgradeCommand; }
            set
            {
                if (Equals(upgradeCommand, value))
                {
                    return;
                }
                upgradeCommand = value;
                NotifyPropertyChanged("UpgradeCommand");
            }
        }

        /// <summary>
        /// Starts at 1 because the constructor itself represents the first occurrence, even when
        /// its file name is null or empty.
        /// </summary>
        private int errorFileCount = 1;

        public virtual int ErrorFileCount
        {
            get { return errorFileCount; }
            set
            {
                if (errorFileCount == value)
                {
                    return;
                }
                errorFileCount = value;
                // ErrorHeaderGui includes the count, so it is notified too.
                NotifyPropertyChanged("ErrorHeaderGui");
                NotifyPropertyChanged("ErrorFileCount");
            }
        }

        /// <summary>
        /// PathDoesNotExist is resolvable for everyone; InvalidRelPath only when the member's
        /// permission is not Reader.
        /// </summary>
        public bool IsResolvable => (_tresorState.Permission != TresorMemberState.Types.Permission.Reader && ErrorCode == KnownSyncFilesInErrorTypes.InvalidRelPath) || ErrorCode == KnownSyncFilesInErrorTypes.PathDoesNotExist;

        /// <summary>
        /// Covers exactly the InvalidRelPath case that IsResolvable excludes for readers.
        /// </summary>
        public bool IsResolvableButReaderInTresor => _tresorState.Permission == TresorMemberState.Types.Permission.Reader && ErrorCode == KnownSyncFilesInErrorTypes.InvalidRelPath;

        private ICommand resolveCommand;

        public ICommand ResolveCommand
        {
            get { return resolveCommand; }
            set
            {
                if (Equals(resolveCommand, value))
                {
                    return;
                }
                resolveCommand = value;
                NotifyPropertyChanged("ResolveCommand");
            }
        }

        private bool isTresorSyncError;

        public bool IsTresorSyncError
        {
            get { return isTresorSyncError; }
            set
            {
                if (isTresorSyncError == value)
                {
                    return;
                }
                isTresorSyncError = value;
                NotifyPropertyChanged("IsTresorSyncError");
            }
        }

        /// <summary>
        /// The constructor sets this false only for PathDoesNotExist and true for every other code.
        /// </summary>
        private bool isShowable;

        public bool IsShowable
        {
            get { return isShowable; }
            set
            {
                if (isShowable == value)
                {
                    return;
                }
                isShowable = value;
                NotifyPropertyChanged("IsShowable");
            }
        }

        private ICommand showCommand;

        public ICommand ShowCommand
        {
            get { return showCommand; }
            set
            {
                if (Equals(showCommand, value))
                {
                    return;
                }
                showCommand = value;
                NotifyPropertyChanged("ShowCommand");
            }
        }
        /// <summary>
        /// Transfer ids kept alongside IdToName's keys; the constructor, AddOccurence and
        /// RemoveBasedOnId2 update both together.
        /// </summary>
        private List<Id2> transferId2S = new List<Id2>();

        public List<Id2> TransferId2S
        {
            get { return transferId2S; }
            set
            {
                if (Equals(transferId2S, value))
                {
                    return;
                }
                transferId2S = value;
                NotifyPropertyChanged("TransferId2S");
            }
        }

        /// <summary>
        /// Removes one occurrence by transfer id. Returns true when the id is unknown, or when
        /// after removal the count, shown list, map or id list has reached zero. Example: two ids
        /// and one removed gives count 1 and non-empty lists, so false; removing the second gives
        /// count 0, so true.
        /// </summary>
        public bool RemoveBasedOnId2(Id2 id)
        {
            if (!IdToName.ContainsKey(id))
            {
                return true;
            }
            string name = IdToName[id];
            ErrorFileCount--;
            // Names beyond the FilesShown cap are not in the collection; GetFile then yields null
            // and Remove changes nothing.
            FileNamesInError.Remove(GetFile(name));
            TransferId2S.Remove(id);
            IdToName.Remove(id);
            return !(ErrorFileCount > 0 && FileNamesInError.Any() && IdToName.Count != 0 && TransferId2S.Count != 0);
        }

        /// <summary>
        /// First shown entry whose Name matches exactly (ordinal), or null.
        /// </summary>
        private ErrorFile GetFile(string name)
        {
            return FileNamesInError.FirstOrDefault(x => x.Name == name);
        }

        public bool ContainsKey(Id2 id) => IdToName.ContainsKey(id);

        /// <summary>
        /// Registers the first occurrence, builds the three commands, then fills header,
        /// description and flags from the error code. firstAddToHost only controls the
        /// FileSizeLimit balloon.
        /// </summary>
        public FilesInErrorType(TresorId tresorId, KnownSyncFilesInErrorTypes errorCode, Error.Types.ErrorCode fromMappedErrorCode, String fileName, bool isDir,
            Id2 transferId,
            bool firstAddToHost, bool isTresorSyncError = false, DetailedHighlightedString protoValidationErrors = null, string osError = null)
        {
            var cache = SimpleIoc.Default.GetInstance<ICoreService>().Cache;
            _tresorState = cache.Tresors[tresorId].Proto;
            _userspaceState = cache.UserspaceState;
            IsTresorSyncError = isTresorSyncError;
            // Empty names, used for the tresor itself, get a shown entry below but no id mapping,
            // so ShowCommand and RemoveBasedOnId2 cannot find them.
            if (!String.IsNullOrEmpty(fileName))
            {
                TransferId2S.Add(transferId);
                IdToName.Add(transferId, fileName);
            }

            IsUpgradableError = false;
            UpgradeButtonContent = "";
            ITresorService svc = SimpleIoc.Default.GetInstance<ITresorService>();
            // Always created; IsUpgradableError decides whether the upgrade action applies.
            UpgradeCommand = new AsyncDelegateCommand(async a =>
            {
                await CommonUtils.NavigateToUpgradeSiteAsync(App.Current.Global, UpgradeMetricsType.UpgradeMetrics_FileSizeLimit,
                    null);
            }, null);
            // The argument is a relative path. The map is scanned in order with RelPathEqualsAsync
            // to find its transfer id, then the core's transfer state decides the action. A
            // download opens the cloud browser at the containing folder with the file selected and
            // closes the dialog; anything else opens Explorer on the local sync path plus the
            // relative path.
            ShowCommand = new AsyncDelegateCommand(async arg =>
            {
                string relPath = arg as String;
                bool isDownload = false;
                try
                {
                    Zenlavo.AsyncCore.ManagedWrapper.Id2 key = new Id2();
                    bool found = false;
                    foreach (var pair in IdToName)
                    {
                        if (await CommonUtils.RelPathEqualsAsync(pair.Value, relPath))
                        {
                            key = pair.Key;
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        // Makes a path with no matching transfer take the same route as a failed
                        // transfer lookup, through the catch below.
                        throw new InvalidOperationException();
                    }
                    var wrapperTrfSS = await App.Current.Global.TheCore.GetTransferStateAsync(key, tresorId);
                    isDownload = wrapperTrfSS.Proto.Type == TransferState.Types.Type.Download;
                }
                catch
                {
                    // Any failure happens before isDownload is assigned, so it stays false and
                    // Explorer is opened with the sync path and an empty relative path.
                    relPath = "";
                }
                if (relPath != null)
                {
                    if (isDownload)
                    {
                        var strjustFolder = MyPath.GetContainingDirectoryName(relPath, false);
                        await SimpleIoc.Default.GetInstance<ICloudBrowserService>().OpenCloudBrowserAsync(tresorId, strjustFolder, null, MyPath.GetFileName(relPath, false));
                        await svc.CloseSyncIssuesDialogAsync(tresorId, false);
                    }
                    else
                    {
                        CommonUtils.OpenExplorerAndSelectFile(MyPath.Combine(true, _tresorState.SyncPathNonUnc(), relPath), true);
                    }
                }
            }, null);
            // Acts on ErrorCode at execution time and closes the dialog with true for every code,
            // including codes with no action of their own.
            ResolveCommand = new AsyncDelegateCommand(async a =>
            {
                if (ErrorCode == KnownSyncFilesInErrorTypes.PathDoesNotExist)
                {
                    await svc.OpenInFileExplorerAsync(tresorId);
                }
                else if (ErrorCode == KnownSyncFilesInErrorTypes.InvalidRelPath)
                {
                    await svc.ResolveInvalidCharactersAsync(tresorId);
                }
                await svc.CloseSyncIssuesDialogAsync(tresorId, true);
            });

            // Set before the entry and header are built, so its setter's notifications come first.
            ErrorCode = errorCode;
            FileNamesInError = new ObservableCollection<ErrorFile>();
            if (fileName != null)
            {
                // Added whenever fileName is non-null; for an empty name the tresor's name is used
                // as the GUI text.
                FileNamesInError.Add(new ErrorFile(fileName, isDir, protoValidationErrors, fileName == "" ? _tresorState.Name : null, osError));
            }

            // Picks the localized header and description for the code; only FileSizeLimit also
            // sets upgrade state and may show a balloon.
            switch (ErrorCode)
            {
                case KnownSyncFilesInErrorTypes.CollidingFilename:
                    ErrorHeader = Resources.FilesInError_Colliding;
                    ErrorDescription = Resources.FilesInError_CollidingDesc;
                    IsShowable = true;
                    break;
                case KnownSyncFilesInErrorTypes.InvalidRelPath:
                    ErrorHeader = Resources.FilesInError_InvalidFilePath;
                    ErrorDescription = Resources.FilesInError_InvalidFilePathDesc;
                    IsShowable = true;
                    break;
                case KnownSyncFilesInErrorTypes.PermissionProblem:
                    ErrorHeader = Resources.FilesInError_Permission;
                    ErrorDescription = Resources.FilesInError_PermissionDesc;
                    IsShowable = true;
                    break;
                case KnownSyncFilesInErrorTypes.FileSizeLimit:
                    IsShowable = true;
                    ErrorHeader = Resources.FilesInError_FileSize;
                    // Formats the maximum upload size in MB. Enterprise users get a final ".",
                    // while others get a second sentence naming their subscription type, read from
                    // the protobuf enum descriptor by its numeric value.
                    ErrorDescription = Smart.Format(Resources.FilesInError_FileSizeDesc1, CommonUtils.FormatBytes(_userspaceState.MaximumUploadFileSize, "MB", true, true, false)) +
                        ((_userspaceState.SubscriptionType == UserspaceState.Types.SubscriptionType.Enterprise) ? "." : " " + Smart.Format(Resources.FilesInError_FileSizeDesc2, UserspaceState.Descriptor.FindDescriptor<Google.Protobuf.Reflection.EnumDescriptor>("SubscriptionType").FindValueByNumber((int) _userspaceState.SubscriptionType).Name));

                    // Balloon only on the first add to the host; clicking it brings the main
                    // window to the front.
                    if (firstAddToHost)
                    {
                        SimpleIoc.Default.GetInstance<ISystrayService>().ShowBalloonWarning(Resources.FilesInError_FileSizeBalloonHeader, Smart.Format(Resources.FilesInError_FileSizeBalloonText, _tresorState.Name), () =>
                        {
                            App.Current.MainWindow.ShowAndActivate();
                        }, false);
                    }
                    // Non-Enterprise subscriptions get the upgrade button and its text.
                    if (_userspaceState.SubscriptionType != UserspaceState.Types.SubscriptionType.Enterprise)
                    {
                        IsUpgradableError = true;
                        UpgradeButtonContent = Resources.FilesInError_FileSizeUpgrade;
                    }
                    break;
                case KnownSyncFilesInErrorTypes.StorageLimit:
                    ErrorHeader = Resources.FilesInError_Storage;
                    ErrorDescription = Resources.FilesInError_StorageDesc;
                    IsShowable = true;
                    break;
                case KnownSyncFilesInErrorTypes.PathDoesNotExist:
                    ErrorHeader = Resources.FilesInError_PathLost;
                    ErrorDescription = Resources.FilesInError_PathLostDesc;
                    IsShowable = false;
                    break;
                case KnownSyncFilesInErrorTypes.DiskFull:
                    ErrorHeader = Resources.FilesInError_DiskFull;
                    ErrorDescription = Resources.FilesInError_DiskFullDesc;
                    IsShowable = true;
                    break;

                case KnownSyncFilesInErrorTypes.NetworkPathDetected:
                    ErrorHeader = Resources.FilesInError_NetworkDrive;
                    ErrorDescription = Resources.FilesInError_NetworkDriveDesc;
                    IsShowable = true;
                    break;
                case KnownSyncFilesInErrorTypes.FilesystemError:
                    ErrorHeader = Resources.FilesInError_FilesystemError;
                    ErrorDescription = Resources.FilesInError_FilesystemErrorDesc;
                    IsShowable = true;
                    break;
                case KnownSyncFilesInErrorTypes.FileLocked:
                    ErrorHeader = Resources.FilesInError_FileOpen;
                    ErrorDescription = Resources.FilesInError_FileOpenDesc;
                    IsShowable = true;
                    break;
                case KnownSyncFilesInErrorTypes.FileHasSignableLink:
                    ErrorHeader = Resources.FileHasSignableLink_ErrorHeader;
                    ErrorDescription = Resources.FileHasSignableLink_ErrorDescripion;
                    IsShowable = true;
                    break;
                case KnownSyncFilesInErrorTypes.SubfolderDeleteError:
                    ErrorHeader = Resources.FilesInError_SubfolderDelete;
                    ErrorDescription = Resources.FilesInError_SubfolderDeleteDesc;
                    IsShowable = true;
                    break;
                case KnownSyncFilesInErrorTypes.Unknown:
                    ErrorHeader = Resources.FilesInError_Unknown;
                    // Includes the original mapped core code so the generic message names it.
                    ErrorDescription = Smart.Format(Resources.FilesInError_UnknownDesc, fromMappedErrorCode.ToString());
                    IsShowable = true;
                    break;
                // Any other value, such as NoError, gets the generic header with a description
                // that carries no code.
                default:
                    ErrorHeader = Resources.FilesInError_Unknown;
                    ErrorDescription = Resources.FilesInError_UltraUnknownDesc;
                    IsShowable = true;
                    break;
            }
        }

        /// <summary>
        /// Shared by all groups: each category is logged at most once per process when its count
        /// reaches FilesLog.
        /// </summary>
        static HashSet<KnownSyncFilesInErrorTypes> loggedErrors = new HashSet<KnownSyncFilesInErrorTypes>();
        /// <summary>
        /// Maps a core file error code to a display category. theTrueTec must not be null when
        /// errorCode is LimitExceeded and isTresorSyncError is false, because Contains is called on
        /// it.
        /// </summary>
        public static KnownSyncFilesInErrorTypes MapTecFileErrorToSyncError(Error.Types.ErrorCode errorCode, bool hasPid, string theTrueTec, bool isTresorSyncError = false)
        {
            switch (errorCode)
            {
                case Error.Types.ErrorCode.TecFileErrorCollidingNames:        //Clashing file names or conflicting case sensitive names in the same directory
                    return KnownSyncFilesInErrorTypes.CollidingFilename;
                case Error.Types.ErrorCode.TecFileErrorPermissionDenied:       //File is locked by other process or no permission
                    return KnownSyncFilesInErrorTypes.PermissionProblem;
                case Error.Types.ErrorCode.TecFileErrorLimitExceeded:         //Files larger than range
                    // Short-circuits: a tresor-level error becomes DiskFull without looking at the
                    // text, while a file-level one needs SyncNotEnoughDiskSpace in the text, else
                    // FileSizeLimit.
                    if (isTresorSyncError || theTrueTec.Contains("SyncNotEnoughDiskSpace"))
                    {
                        return KnownSyncFilesInErrorTypes.DiskFull;
                    }
                    else
                    {
                        return KnownSyncFilesInErrorTypes.FileSizeLimit;
                    }
                case Error.Types.ErrorCode.TecFileErrorStorageQuotaExceeded:
                case Error.Types.ErrorCode.TecFileErrorTeamQuotaExceeded:
                    return KnownSyncFilesInErrorTypes.StorageLimit;
                case Error.Types.ErrorCode.TecFileErrorInvalidPath:          // Cannot store due to invalid characters in the path
                    return KnownSyncFilesInErrorTypes.InvalidRelPath;
                case Error.Types.ErrorCode.TecFileErrorInvalidFile:           //File not found due to unexisting path or deleted meanwhile
                    // A tresor-level InvalidFile means the sync path is gone; a file-level one
                    // becomes FileLocked when a process id is known, else FilesystemError.
                    if (isTresorSyncError)
                    {
                        return KnownSyncFilesInErrorTypes.PathDoesNotExist;
                    }
                    else
                    {
                        if (hasPid)
                        {
                            return KnownSyncFilesInErrorTypes.FileLocked;
                        }
                        else
                        {
                            return KnownSyncFilesInErrorTypes.FilesystemError;
                        }
                    }
                case Error.Types.ErrorCode.TecFileErrorSubfolderDeleteError:           //Directory not empty during an update
                    return KnownSyncFilesInErrorTypes.SubfolderDeleteError;
                case Error.Types.ErrorCode.TecFileErrorFileHasSignableLink:
                    return KnownSyncFilesInErrorTypes.FileHasSignableLink;
                // These codes map to NoError, which the constructor switch sends to its default
                // branch.
                case Error.Types.ErrorCode.TecSuccess:
                case Error.Types.ErrorCode.TecFileErrorCouldNotFlush:
                case Error.Types.ErrorCode.TecFileErrorVersionLimitExceeded:        //Too many versions of the same file
                    return KnownSyncFilesInErrorTypes.NoError;
                default:
                    return KnownSyncFilesInErrorTypes.Unknown;
            }
        }
        /// <summary>
        /// Adds one more occurrence and returns true only when a new entry was added to the shown
        /// list. A repeated transfer id, or a name already among the shown entries, returns false
        /// and leaves the count unchanged.
        /// </summary>
        internal bool AddOccurence(String fileName, Id2 transferId, bool isDir, DetailedHighlightedString protoValidationErrors = null, string osError = null)
        {
            if (FileNamesInError.Contains(GetFile(fileName)) || IdToName.ContainsKey(transferId))
            {
                return false;
            }
            // Null or empty names are counted below but never mapped to their transfer id.
            if (!String.IsNullOrEmpty(fileName) && !IdToName.ContainsKey(transferId))
            {
                IdToName.Add(transferId, fileName);
                TransferId2S.Add(transferId);
            }
            // Counted before the null-name and cap checks, so the header count includes
            // occurrences that are never shown.
            ErrorFileCount++;

            try
            {
                // With the count starting at 1, the log fires on the 499th AddOccurence call for
                // the first group of a category to reach 500. Any exception from logging is
                // swallowed.
                if (ErrorFileCount >= FilesLog && !loggedErrors.Contains(ErrorCode))
                {
                    loggedErrors.Add(ErrorCode);
                    App.Current.Logger.LogErrorAsync($"More than {FilesLog} items in {ErrorCode}!").FireAndForgetUnsafeAsync();
                }
            }
            catch (Exception)
            {
            }
            // A null name is counted but gets no entry.
            if (fileName == null)
            {
                return false;
            }
            // At most FilesShown entries are shown; e.g. the 201st distinct name is counted but
            // not displayed, and the call returns false.
            if (FileNamesInError.Count < FilesShown)
            {
                FileNamesInError.Add(new ErrorFile(fileName, isDir, protoValidationErrors, fileName == "" ? _tresorState.Name : null, osError));
                return true;
            }
            return false;
        }

        private const int FilesShown = 200;
        private const int FilesLog = 500;
    }

    /// <summary>
    /// Orders tresor wrappers by Name using the current culture, ignoring case; both wrappers and
    /// their protos must be non-null.
    /// </summary>
    public class StrictNameProtoComparer : IComparer<ProtoWrapper<TresorState>>
    {
        public int Compare(ProtoWrapper<TresorState> x, ProtoWrapper<TresorState> y)
        {
            return String.Compare(x.Proto.Name, y.Proto.Name, StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
