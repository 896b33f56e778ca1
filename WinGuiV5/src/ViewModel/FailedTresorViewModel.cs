/*
 * Holds the display state for one failed tresor entry: its name, an error code, a flag for the
 * Reader code and a localized line showing how many bytes were deleted from it. The constructor
 * fills every property once. Each setter returns early on an equal value, so bound views are
 * notified only of real changes. DeletedItemInBytes also notifies Description, because that text
 * is built from it.
 */
using System;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    public class FailedTresorViewModel : ViewModelBase
    {
        private string name;

        public string Name
        {
            get => this.name;

            set
            {
                // Ordinal comparison is case-sensitive, so changing "Docs" to "docs" still counts
                // as a change and notifies, while two nulls compare equal and notify nothing.
                if (string.Equals(this.name, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.name = value;
                this.NotifyPropertyChanged();
            }
        }

        private Error.Types.ErrorCode errorCode;

        public Error.Types.ErrorCode ErrorCode
        {
            get => this.errorCode;

            set
            {
                if (this.errorCode == value)
                {
                    return;
                }

                this.errorCode = value;
                this.NotifyPropertyChanged();
            }
        }

        private bool isReaderError;

        public bool IsReaderError
        {
            get => this.isReaderError;

            // The setter is private, so only the constructor assigns this flag, and it reflects
            // the error code passed there.
            private set
            {
                if (this.isReaderError == value)
                {
                    return;
                }

                this.isReaderError = value;
                this.NotifyPropertyChanged();
            }
        }

        private ulong deletedItemInBytes = 0;

        public ulong DeletedItemInBytes
        {
            get => this.deletedItemInBytes;

            set
            {
                if (this.deletedItemInBytes == value)
                {
                    return;
                }

                this.deletedItemInBytes = value;
                // Description is computed from this value and has no setter of its own, so it must
                // be announced here or a bound view would keep showing the old size text.
                this.NotifyPropertyChanged(nameof(this.Description));
                this.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Rebuilt on every read: FormatBytes turns the byte count into text, and SmartFormat
        /// inserts it into the localized template.
        /// </summary>
        public string Description => SmartFormat.Smart.Format(global::WinGuiV5.Properties.Resources.EmptyAllTrashes_IndividualTresorTrashSize, CommonUtils.FormatBytes(this.DeletedItemInBytes));

        public FailedTresorViewModel(string name, Error.Types.ErrorCode errorCode, ulong delBytes)
        {
            this.Name = name;
            // The field starts at 0, so passing delBytes of 0 hits the equality guard and raises
            // no notification, which does no harm during construction.
            this.DeletedItemInBytes = delBytes;
            this.ErrorCode = errorCode;
            // True only when the constructor argument is the Reader code; any other code leaves
            // the flag false.
            this.IsReaderError = (errorCode == Error.Types.ErrorCode.Reader);
        }
    }
}
