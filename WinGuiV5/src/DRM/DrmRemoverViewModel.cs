/*
 * Bindable state for a dialog that removes protection from files in a named Tresor. Every setter
 * compares against the stored value and raises NotifyPropertyChanged only when it differs.
 * HeaderText and FileName_GUI are read-only and computed from other properties, so the setters of
 * their inputs raise notifications for them as well. The commands and the CloseTheDialog callback
 * are assigned from outside: DrmRemoverWindow sets CloseTheDialog on load, and the
 * select-and-remove command, busy flag and login flag have protected setters meant for subclasses.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using WinGuiV5.ViewModel;

namespace WinGuiV5.DRM
{
    public class DrmRemoverViewModel : ViewModelBase
    {
        /// <summary>
        /// Falls back to "Tresor" as the name, which also raises the HeaderText notification
        /// through the setter.
        /// </summary>
        public DrmRemoverViewModel()
        {
            TresorName = "Tresor";
        }

        public DrmRemoverViewModel(string tresorName)
        {
            TresorName = tresorName;
        }

        private string mTargetFolder;
        public string TargetFolder
        {
            get { return mTargetFolder; }
            set
            {
                // The static string.Equals accepts nulls, so assigning null over null is a no-op
                // and does not throw.
                if (string.Equals(mTargetFolder, value)) return;

                mTargetFolder = value;
                NotifyPropertyChanged("TargetFolder");
            }
        }

        private List<string> mTresorFolders;
        public List<string> TresorFolders
        {
            get { return mTresorFolders; }
            set
            {
                // List equality is by reference, so changing the same list in place and assigning
                // it back raises nothing; bindings refresh only when a new list instance is
                // assigned.
                if(Equals(mTresorFolders, value)) return;

                mTresorFolders = value;
                NotifyPropertyChanged("TresorFolders");
            }
        }

        private string mTresorName;
        public string TresorName
        {
            get { return mTresorName; }
            set
            {
                if (string.Equals(mTresorName, value)) return;

                mTresorName = value;
                // HeaderText is computed from TresorName, so its bindings must be told to re-read
                // it here.
                NotifyPropertyChanged("HeaderText");
                NotifyPropertyChanged("TresorName");
            }
        }

        private bool mIsOnlyFileRemoval;
        public bool IsOnlyFileRemoval
        {
            get { return mIsOnlyFileRemoval; }
            set
            {
                if (mIsOnlyFileRemoval == value) return;

                mIsOnlyFileRemoval = value;
                // This flag chooses between the two HeaderText forms, so the header is refreshed
                // with it.
                NotifyPropertyChanged("HeaderText");
                NotifyPropertyChanged("IsOnlyFileRemoval");
            }
        }

        private string mFileName;
        public string FileName
        {
            get { return mFileName; }
            set
            {
                if (string.Equals(mFileName, value)) return;
                mFileName = value;
                // FileName feeds both FileName_GUI and HeaderText, so all three notifications are
                // raised.
                NotifyPropertyChanged("FileName_GUI");
                NotifyPropertyChanged("HeaderText");
                NotifyPropertyChanged("FileName");
            }
        }

        private string mMainButtonText;
        public string MainButtonText
        {
            get { return mMainButtonText; }
            set
            {
                if (string.Equals(mMainButtonText, value)) return;

                mMainButtonText = value;
                NotifyPropertyChanged("MainButtonText");
            }
        }

        /// <summary>
        /// Callback the view invokes to close the dialog; it stays null until DrmRemoverWindow
        /// assigns it once loaded.
        /// </summary>
        private Action<bool> mCloseTheDialog;

        public Action<bool> CloseTheDialog
        {
            get { return mCloseTheDialog; }
            set
            {
                // Delegate equality compares target and method, so assigning an equivalent
                // delegate again raises no notification.
                if (Equals(mCloseTheDialog, value)) return;
                mCloseTheDialog = value;
                NotifyPropertyChanged("CloseTheDialog");
            }
        }

        public string FileName_GUI
        {
	        get
	        {
		        // A null or empty FileName yields an empty string instead of calling
		        // MyPath.GetFileName.
		        if (!string.IsNullOrEmpty(FileName))
		            return Utilities.MyPath.GetFileName(FileName, false);

                return "";
	        }
        }

        public string HeaderText
        {
            get
            {
                // Uses the full FileName, not FileName_GUI, so a path is shown in full; for
                // example FileName "a.pdf" and TresorName "Tresor" give "\"a.pdf\" in Tresor".
                if (IsOnlyFileRemoval)
                    return "\""+FileName+"\" in "+TresorName;

                return TresorName;
            }
        }

        private bool mFilesShown;

        public bool FilesShown
        {
            get { return mFilesShown; }
            set
            {
                if(mFilesShown == value) return;

                mFilesShown = value;
                NotifyPropertyChanged("FilesShown");
            }
        }


        private ICommand mSelectFilesAndRemoveDrmCommand;

        public ICommand SelectFilesAndRemoveDrmCommand
        {
            get { return mSelectFilesAndRemoveDrmCommand; }
            // The protected setter means only subclasses can assign this command, unlike
            // ChangeFolderCommand and DecryptFilesCommand.
            protected set
            {
                if(Equals(mSelectFilesAndRemoveDrmCommand, value)) return;

                mSelectFilesAndRemoveDrmCommand = value;
                NotifyPropertyChanged("SelectFilesAndRemoveDrmCommand");
            }
        }

        private ICommand mChangeFolderCommand;

        public ICommand ChangeFolderCommand
        {
            get { return mChangeFolderCommand; }
            set
            {
                if(Equals(mChangeFolderCommand, value)) return;

                mChangeFolderCommand = value;
                NotifyPropertyChanged("ChangeFolderCommand");
            }
        }

        private ICommand mDecryptFilesCommand;

        public ICommand DecryptFilesCommand
        {
            get { return mDecryptFilesCommand; }
            set
            {
                if(Equals(mDecryptFilesCommand, value)) return;

                mDecryptFilesCommand = value;
                NotifyPropertyChanged("DecryptFilesCommand");
            }
        }

        private bool mIsAddingFilesInProgress;

        public bool IsAddingFilesInProgress
        {
            get { return mIsAddingFilesInProgress; }
            // The protected setter lets only subclasses toggle the busy flag.
            protected set
            {
	            if (mIsAddingFilesInProgress == value) return;
                mIsAddingFilesInProgress = value;

                NotifyPropertyChanged("IsAddingFilesInProgress");
            }
        }

        private bool mIsUserLoggedIn;

        public bool IsUserLoggedIn
        {
            get { return mIsUserLoggedIn; }
            // Protected, so apart from subclasses only SkipLoginCheck can set this flag.
            protected set
            {
                if (mIsUserLoggedIn == value)
                    return;

                mIsUserLoggedIn = value;
                NotifyPropertyChanged("IsUserLoggedIn");
            }
        }

        private bool mRemovalInProgress;

        public bool RemovalInProgress
        {
            get { return mRemovalInProgress; }
            set {
                if (mRemovalInProgress == value) return;
                mRemovalInProgress = value;
                NotifyPropertyChanged("RemovalInProgress");
            }
        }

        private string mRemoveStatus;

        public string RemoveStatus
        {
            get { return mRemoveStatus; }
            set {
                if (string.Equals(mRemoveStatus, value)) return;

                mRemoveStatus = value;
                NotifyPropertyChanged("RemoveStatus");
            }
        }

        private bool mRemovalSuccessfullyDone;

        public bool RemovalSuccessfullyDone
        {
            get { return mRemovalSuccessfullyDone; }
            set
            {
                if(mRemovalSuccessfullyDone == value) return;

                mRemovalSuccessfullyDone = value;
                NotifyPropertyChanged("RemovalSuccessfullyDone");
            }
        }

        private double mProgress;

        public double Progress
        {
            get { return mProgress; }
            set
            {
                // Exact double comparison, so any change at all, however small, raises a
                // notification.
                if(mProgress == value) return;

                mProgress = value;
                NotifyPropertyChanged("Progress");
            }
        }

        /// <summary>
        /// Marks the user as logged in without any check, through the protected setter.
        /// </summary>
        public void SkipLoginCheck()
        {
            IsUserLoggedIn = true;
        }
    }
}
