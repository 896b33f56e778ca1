/*
 * Holds one entry of a recent-changes list: the file's name, full path, change type, timestamp,
 * owning Tresor and an optional icon. TimestampAndName builds the display text from the name, a
 * localized label for the change type and a relative age. Equality on the object uses only the
 * full path, while the nested comparer also requires the same change type. Icon stays null until
 * LoadIconForFile is called, and Dispose releases it.
 */
namespace WinGuiV5.Model
{
    using System;
    using System.Drawing;

    using Garrimex.Asyncapi.Messages;

    using ThirdParty;

    using Zenlavo.AsyncCore.ManagedWrapper;

    using Utilities;

    using SmartFormat;

    public class RecentlyChangedFile : IDisposable
    {
        private bool disposed;

        #region Fields

        public string Name { get; set; }
        public string FullPathAndFileName { get; set; }
        public DateTime ChangeTimestamp { get; set; }
        /// <summary>
        /// Display text such as name, separator, change label, then relative age;
        /// CheckByTimestampAndName matches strings built this way by their leading name.
        /// </summary>
        public string TimestampAndName
        {
            get
            {
                return Name + " - " + convert(this.ChangeType) + " " + convertTime(this.ChangeTimestamp);
            }
        }
        /// <summary>
        /// Buckets the age by size, checked smallest first. Worked example: 90 minutes ago fails
        /// the minute test (TotalHours 1.5), passes TotalDays &lt; 1 and shows 1 hour since the
        /// cast truncates. 45 days ago skips Yesterday and Days &lt; 32 and reaches months as 45 /
        /// 31 = 1.
        /// </summary>
        private static string convertTime(DateTime changeTimestamp)
        {
            var timestamp = changeTimestamp.ToLocalTime();

            // Current or future timestamps return early, so the difference below is never
            // negative.
            if (timestamp >= DateTime.Now)
            {
                return Properties.Resources.RecentlyChanged_NowOrLater;
            }

            var timeDifference = DateTime.Now - timestamp;

            if (timeDifference.TotalMinutes < 1)
            {
                return Smart.Format(Properties.Resources.RecentlyChanged_Seconds, (int)timeDifference.TotalSeconds);
            }

            if (timeDifference.TotalHours < 1)
            {
                return Smart.Format(Properties.Resources.RecentlyChanged_Minutes, (int)timeDifference.TotalMinutes);
            }

            if (timeDifference.TotalDays < 1)
            {
                return Smart.Format(Properties.Resources.RecentlyChanged_Hours, (int)timeDifference.TotalHours);
            }

            // Days is the whole-day part, so anything from 24 up to 48 hours shows as yesterday.
            if (timeDifference.Days == 1)
            {
                return Properties.Resources.RecentlyChanged_Yesterday;
            }

            if (timeDifference.Days < 32)
            {
                return Smart.Format(Properties.Resources.RecentlyChanged_Days, (int)timeDifference.TotalDays);
            }

            // Integer division after the cast treats a month as 31 days.
            return Smart.Format(Properties.Resources.RecentlyChanged_Months, (int)timeDifference.TotalDays / 31);
        }

        /// <summary>
        /// Only uploads, downloads and removed access get their own label; every other change type
        /// shows the generic changed text.
        /// </summary>
        private static string convert(RecentChangeState.Types.Type changeType)
        {
            switch (changeType)
            {
                case RecentChangeState.Types.Type.UPLOADED:
                    return Properties.Resources.RecentlyChanged_Uploaded;
                case RecentChangeState.Types.Type.DOWNLOADED:
                    return Properties.Resources.RecentlyChanged_Downloaded;
                case RecentChangeState.Types.Type.ACCESS_REMOVED:
                    return Properties.Resources.Activity_Permission_Removed;
                default:
                    return Properties.Resources.RecentlyChanged_Changed;
            }
        }

        public RecentChangeState.Types.Type ChangeType { get; set; }
        public string TresorName { get; set; }

        /// <summary>
        /// Icon for the file.
        /// </summary>
        public Icon Icon { get; set; }
        /// <summary>
        /// ID of the Tresor this file is in
        /// </summary>
        public TresorId TresorId { get; set; }

        #endregion
        #region Constructor

        public RecentlyChangedFile(string name, string fullPathAndFileName, RecentChangeState.Types.Type changeType)
        {
            this.ChangeType = changeType;
            this.Name = name;
            this.FullPathAndFileName = fullPathAndFileName;
        }

        #endregion

        #region AdditionalFields

        /// <summary>
        /// The icon is looked up from Name alone, so it depends on the extension. On failure the
        /// error is logged and Icon keeps its earlier value.
        /// </summary>
        public void LoadIconForFile()
        {
            try
            {
                Icon = IconReader.GetLargeFileIcon(Name, IconReader.IconSize.Small, false);
            }
            catch (Exception exc)
            {
                App.Current.Logger.LogError("Cannot request icon for file with extension. Ext:" + CommonUtils.GetTrueExtension(Name), exc);
            }
        }

        #endregion

        #region Methods

        public override string ToString()
        {
            return Name;
        }

        #endregion

        #region Comparer

        public class RecentlyChangedComparer : System.Collections.Generic.IEqualityComparer<RecentlyChangedFile>
        {
            #region IEqualityComparer<RecentlyChangedFile> Members

            /// <summary>
            /// Two entries match only when both the path and the change type agree, so one file can
            /// appear once per kind of change.
            /// </summary>
            public bool Equals(RecentlyChangedFile x, RecentlyChangedFile y)
            {
                if (x.FullPathAndFileName == y.FullPathAndFileName && x.ChangeType == y.ChangeType)
                {
                    return true;
                }

                return false;
            }

            /// <summary>
            /// The object's hash comes from the path alone, so entries this comparer treats as
            /// equal always share a hash.
            /// </summary>
            public int GetHashCode(RecentlyChangedFile obj)
            {
                return obj.GetHashCode();
            }

            #endregion
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Release the resources being held by this class
        /// </summary>
        public void Dispose()
        {
            // The flag makes repeated calls do nothing, so the icon is disposed at most once.
            if (this.disposed)
            {
                return;
            }

            this.disposed = true;

            // Also dispose of the icon to free the handle to the icon resource
            if (this.Icon != null)
            {
                this.Icon.Dispose();
            }
        }

        #endregion

        /// <summary>
        /// Identity here ignores name, timestamp and change type.
        /// </summary>
        protected bool Equals(RecentlyChangedFile other)
        {
            return string.Equals(this.FullPathAndFileName, other.FullPathAndFileName);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Exact type comparison means a derived instance never equals a base one.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }
            return this.Equals((RecentlyChangedFile)obj);
        }

        public override int GetHashCode()
        {
            return this.FullPathAndFileName == null ? 0 : this.FullPathAndFileName.GetHashCode();
        }

        /// <summary>
        /// True when the given text begins with this file's Name.
        /// </summary>
        internal bool CheckByTimestampAndName(string timestampAndName)
        {
            if (timestampAndName.StartsWith(Name))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
