/*
 * Represents a tresor that came back with an error in the empty-all-trashes flow, with its name,
 * the error code and the byte size of its trash. Setters notify only on real changes, and a change
 * in byte count also re-raises Description. The constructor derives IsReaderError from the error
 * code it receives.
 */
using System;
using SmartFormat;
using Garrimex.Asyncapi.Messages.Error.Types;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    public class FailedTresorViewModel : ViewModelBase
    {
        private string m_name;

        public string Name
        {
            get { return m_name; }
            set
            {
                if (string.Equals(m_name, value, StringComparison.Ordinal))
                {
                    return;
                }

                m_name = value;
                NotifyPropertyChanged("Name");
            }
        }

        private ErrorCode m_errorCode;
        public ErrorCode ErrorCode
        {
            get { return m_errorCode; }
            set
            {
                if (m_errorCode == value)
                {
                    return;
                }

                m_errorCode = value;
                NotifyPropertyChanged("ErrorCode");
            }
        }

        private bool m_isReaderError;
        public bool IsReaderError
        {
            get { return m_isReaderError; }
            // The setter is private, so only the constructor sets this flag, from the error code
            // it was given.
            private set
            {
                if (m_isReaderError == value)
                {
                    return;
                }

                m_isReaderError = value;
                NotifyPropertyChanged("IsReaderError");
            }
        }

        private ulong m_deletedItemInBytes;
        public ulong DeletedItemInBytes
        {
            get
            {
                return m_deletedItemInBytes;
            }
            set
            {
                if (m_deletedItemInBytes == value)
                {
                    return;
                }

                m_deletedItemInBytes = value;
                // Description formats this byte count, so it is raised too and a bound view shows
                // the new size.
                NotifyPropertyChanged("Description");
                NotifyPropertyChanged("DeletedItemInBytes");
            }
        }

        public string Description
        {
            get
            {
                // The byte formatting matches ToEmptyTresorViewModel, but the text goes into a
                // different localized template.
                return Smart.Format(Resources.EmptyAllTrashes_IndividualTresorTrashSize, CommonUtils.FormatBytes(DeletedItemInBytes, "B", true));
            }
        }

        public FailedTresorViewModel(string name, ErrorCode errorCode, ulong delBytes)
        {
            Name = name;
            DeletedItemInBytes = delBytes;
            ErrorCode = errorCode;
            // This is true only for OperationNotSupportedOnReadOnlyTresor; any other error code
            // leaves it false.
            IsReaderError = errorCode == ErrorCode.OperationNotSupportedOnReadOnlyTresor;
        }
    }
}
