/*
 * Wraps the state of one pending file from a file request link so that a list row can display it.
 * It exposes the name, uploader, formatted size and upload date, and builds UI automation ids from
 * the file name. It also holds per-row flags for selection, downloading and downloaded, and each
 * flag raises a change notification only when its value actually changes. The working constructor
 * takes a ProtoWrapper, whose Id2 becomes FileId and whose Proto becomes the wrapped state.
 */
using System;
using System.Windows.Input;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;

namespace WinGuiV5.ViewModel.FileRequestLink
{
    public class FileRequestLinkPendingFileViewModel : ViewModelBase
    {
        /// <summary>
        /// Do not use!
        /// </summary>
        [Obsolete("Only for the designer!", error: true)]
        public FileRequestLinkPendingFileViewModel()
        {
            // The attribute has error set to true, so any call from code fails to compile; only
            // tools that create the object by reflection reach this body. Those tools get sample
            // values, and FileId stays at its default.
            InnerItem = new FileRequestLinkFileState()
            {
                Name = "file.txt",
                Size = 12342343242,
                UploadDate = 1573523524,
                Uploader = new User()
                {
                    FirstName = "Jane",
                    LastName = "Doe",
                    Email = "jane.doe@mail.example",
                    IsMe = false
                }
            };
        }

        public FileRequestLinkPendingFileViewModel(ProtoWrapper<FileRequestLinkFileState> message)
        {
            // The identifier comes from the wrapper, not from the proto; every other displayed
            // value below is read from InnerItem.
            FileId = message.Id2;
            InnerItem = message.Proto;
        }

        public FileRequestLinkFileState InnerItem { get; }
        public Id2 FileId { get; }
        public string FileName => InnerItem.Name;
        /// <summary>
        /// Reads InnerItem.Uploader directly, so the state must carry an uploader for this getter
        /// to succeed.
        /// </summary>
        public string Uploader => InnerItem.Uploader.GetDisplayName();
        /// <summary>
        /// Each automation id is a fixed prefix joined to FileName, so "file.txt" gives
        /// "RowOffile.txt", and files with identical names get identical ids.
        /// </summary>
        public string DataItemAutomationID => "RowOf" + FileName;
        public string CheckboxAutomationID => "CheckBoxOf" + FileName;
        public string FileNameAutomationID => "FileNameOf" + FileName;
        public string UploaderAutomationID => "UploaderNameOf" + FileName;
        public string SizeAutomationID => "SizeOf" + FileName;
        public string DownloadFileButtonAutomationID => "DownloadButtonOf" + FileName;
        public bool IsUploaderVerified => InnerItem.IsUploaderVerified;
        public DateTime UploadDateTime => InnerItem.UploadDate.ToDateTime();
        /// <summary>
        /// The size is cast to ulong and formatted for display, so this string is for showing only
        /// and does not sort numerically.
        /// </summary>
        public string Size => ((ulong)InnerItem.Size).FormatBytes();

        /// <summary>
        /// Gives the raw byte count, so a column sorts by number rather than by the formatted text.
        /// </summary>
        public ulong SizeSort => (ulong)InnerItem.Size;

        public ICommand DownloadCommand
        {
            get { return _downloadCommand; }
            set
            {
                // Assigning the same command again returns early, so no change notification fires.
                if (Equals(_downloadCommand, value))
                {
                    return;
                }

                _downloadCommand = value;
                NotifyPropertyChanged(nameof(DownloadCommand));
            }
        }

        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                if (_isChecked == value)
                {
                    return;
                }

                _isChecked = value;
                NotifyPropertyChanged(nameof(IsChecked));
            }
        }

        public bool IsBeingDownloaded
        {
            get { return _isBeingDownloaded; }
            set
            {
                if (_isBeingDownloaded == value)
                {
                    return;
                }

                _isBeingDownloaded = value;
                NotifyPropertyChanged(nameof(IsBeingDownloaded));
            }
        }
        
        public bool HasBeenDownloaded
        {
            get { return _hasBeenDownloaded; }
            set
            {
                if (_hasBeenDownloaded == value)
                {
                    return;
                }

                _hasBeenDownloaded = value;
                NotifyPropertyChanged(nameof(HasBeenDownloaded));
            }
        }

        private ICommand _downloadCommand;
        /// <summary>
        /// A new row starts out selected, not downloading and not downloaded.
        /// </summary>
        private bool _isChecked = true;
        private bool _isBeingDownloaded = false;
        private bool _hasBeenDownloaded = false;
    }
}
