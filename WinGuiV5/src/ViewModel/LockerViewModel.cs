/*
 * Wraps a FileLockState and derives display text, times and avatar data from it on every read.
 * Nothing is cached and no change notifications are raised. IsMe decides whether Info and ToolTip
 * use the texts for the current user, which show the device name, or the texts for another user,
 * which show that user's name and email.
 */
using System;
using System.Windows.Media;
using SmartFormat;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.ViewModel
{
    public class LockerViewModel : ViewModelBase
    {
        private readonly FileLockState fileLockState;

        public LockerViewModel(FileLockState fileLockState)
        {
            this.fileLockState = fileLockState;
        }

        public string FirstName => this.fileLockState.User.FirstName;
        public string LastName => this.fileLockState.User.LastName;
        public string FullName => this.fileLockState.User.GetName();
        public string FullNameWithoutEmail => this.fileLockState.User.GetNameWithoutEmail();

        public string FullNameWithEmail => this.fileLockState.User.GetNameWithEmail();

        public string Email => this.fileLockState.User.Email;
        public bool IsMe => this.fileLockState.User.IsMe;

        public string Name => this.IsMe ? Resources.Misc_You : this.FullName;

        /// <summary>
        /// DeviceIsThis takes precedence over the stored name, and a null DeviceName becomes an
        /// empty string.
        /// </summary>
        public string DeviceName => this.fileLockState.DeviceIsThis ? Resources.Misc_CurrentDevice : this.fileLockState.DeviceName ?? "";

        public DateTime LockedUntilDateTime => this.fileLockState.ExpirationDate.ToDateTime();

        public DateTime LockedFromDateTime => this.fileLockState.CreationDate.ToDateTime();

        /// <summary>
        /// Expiry minus creation, in the timestamps' own unit. For example, created 1000 and
        /// expiring 4600 gives 3600.
        /// </summary>
        public long InitialTime => this.fileLockState.ExpirationDate - this.fileLockState.CreationDate;

        /// <summary>
        /// Computed against CommonUtils.CurrentTimeSeconds, so the timestamps are treated as
        /// seconds. With expiry 4600 and a current time of 2800 this gives 1800; after expiry the
        /// value becomes negative.
        /// </summary>
        public long RemainingTime => this.fileLockState.ExpirationDate - CommonUtils.CurrentTimeSeconds();

        public string LockedUntilTodayOrTomorrowTime => this.LockedUntilDateTime.ToTodayOrTomorrowTime();

        /// <summary>
        /// For another user, the name without email and the email are passed as separate format
        /// arguments. For the current user, the "You" text and the device name are used instead.
        /// </summary>
        public string Info => this.IsMe ? 
            Resources.SelectedFile_LockInfo_ByMe.FormatSmart(Resources.Misc_You, this.DeviceName, this.LockedUntilTodayOrTomorrowTime) 
            : Resources.SelectedFile_LockInfo_ByOther.FormatSmart(this.FullNameWithoutEmail, this.Email, this.LockedUntilTodayOrTomorrowTime);

        public string ToolTip => this.IsMe ?
            Resources.SelectedFile_LockInfo_ByMe_Tooltip.FormatSmart(this.DeviceName, this.LockedUntilTodayOrTomorrowTime)
            : Resources.SelectedFile_LockInfo_ByOther_Tooltip.FormatSmart(this.FullNameWithEmail, this.LockedUntilTodayOrTomorrowTime);

        public string ShellExtensionInfo => Resources.LockInfo_ByOther_ShellExtension.FormatSmart(this.FullNameWithoutEmail);

        /// <summary>
        /// A new brush is created on every read, using a color derived from Email.
        /// </summary>
        public SolidColorBrush AvatarColor => new SolidColorBrush(CommonUtils.GetColorFromEmail(this.Email));

        public string AvatarText => CommonUtils.GetLettersFromNameAndEmail(this.FirstName, this.LastName, this.Email);

        public SolidColorBrush AvatarTextColor => new SolidColorBrush(Colors.White);
    }
}
