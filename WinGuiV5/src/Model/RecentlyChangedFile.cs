/*
 * Represents one recently changed file for display, holding its name, path, change type and
 * timestamp. These are turned into localized relative-time text, an action word and an arrow
 * symbol, alongside an icon or image and a command that opens the file in the cloud browser.
 * Equality and hashing rest only on FullPathAndFileName, so two entries for the same path are
 * equal whatever their timestamps. Dispose frees the loaded Icon once.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Media;
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model.Commands;
using WinGuiV5.Services;
using WinGuiV5.ThirdParty;
using WinGuiV5.Utilities;
using static WinGuiV5.Properties.Resources;

// ReSharper disable AssignNullToNotNullAttribute
// ReSharper disable PossibleNullReferenceException
namespace WinGuiV5.Model
{
    /// <summary>
    ///     Contains recent file attributes like name, icon, or link to cloud browser.
    /// </summary>
    public sealed class RecentlyChangedFile : IDisposable
    {
        public string Name { get; set; }

        public string FullPathAndFileName { get; set; }

        public System.DateTime ChangeTimestamp { get; set; }

        /// <summary>
        /// Joins the name, the action word from Convert and the relative time, e.g. an upload made
        /// 5 minutes ago reads as the name, a dash, the uploaded text and the formatted minutes
        /// text.
        /// </summary>
        public string TimestampAndName => Name + " - " + Convert(ChangeType) + " " + ConvertTime(ChangeTimestamp);

        public string Timestamp => ConvertTime(ChangeTimestamp) ?? "";

        public string TransferStateSymbol => GetTransferStateSymbol(ChangeType);
        public ICommand OpenCommand { get; }

        /// <summary>
        /// Converts to local time and compares it with now, and a future time gives the
        /// now-or-later text. Under 1 minute gives seconds, under 1 hour minutes and under 24 hours
        /// hours. Days equal to 1 (24 to under 48 hours, e.g. 30 hours) gives yesterday, and Days
        /// below 32 gives days. Anything older gives whole days divided by 31 in integer division,
        /// e.g. 70 days gives 2 months.
        /// </summary>
        private static string ConvertTime(System.DateTime changeTimestamp)
        {
            var time = changeTimestamp.ToLocalTime();

            //in case time is in the future
            if (time >= System.DateTime.Now)
                return RecentlyChanged_NowOrLater;

            var diff = System.DateTime.Now - time;
            if (diff.TotalMinutes < 1) return Smart.Format(RecentlyChanged_Seconds, (int) diff.TotalSeconds);
            if (diff.TotalHours < 1) return Smart.Format(RecentlyChanged_Minutes, (int) diff.TotalMinutes);
            if (diff.TotalDays < 1) return Smart.Format(RecentlyChanged_Hours, (int) diff.TotalHours);
            if (diff.Days == 1) return RecentlyChanged_Yesterday;
            if (diff.Days < 32) return Smart.Format(RecentlyChanged_Days, (int) diff.TotalDays);
            return Smart.Format(RecentlyChanged_Months, (int) diff.TotalDays / 31);
        }

        /// <summary>
        /// Add and Upload map to the uploaded text; Write, Move and Download map to downloaded;
        /// permission removal and access deletion map to removed; every other type, Share included,
        /// maps to the generic changed text.
        /// </summary>
        private static string Convert(RecentChangeState.Types.Type changeType)
        {
            switch (changeType)
            {
                case RecentChangeState.Types.Type.Add:
                case RecentChangeState.Types.Type.Upload:
                    return RecentlyChanged_Uploaded;
                case RecentChangeState.Types.Type.Write:
                case RecentChangeState.Types.Type.Move:
                case RecentChangeState.Types.Type.Download:
                    return RecentlyChanged_Downloaded;
                case RecentChangeState.Types.Type.PermissionRemoved:
                case RecentChangeState.Types.Type.AccessDeleted:
                    return Activity_Permission_Removed;
                default:
                    return RecentlyChanged_Changed;
            }
        }

        /// <summary>
        /// Uses the same grouping as Convert, except that Share gets its own arrow and unlisted
        /// types get an empty symbol.
        /// </summary>
        private static string GetTransferStateSymbol(RecentChangeState.Types.Type changeType)
        {
            switch (changeType)
            {
                case RecentChangeState.Types.Type.Add:
                case RecentChangeState.Types.Type.Upload:
                    return "↑";
                case RecentChangeState.Types.Type.Write:
                case RecentChangeState.Types.Type.Move:
                case RecentChangeState.Types.Type.Download:
                    return "↓";
                case RecentChangeState.Types.Type.PermissionRemoved:
                case RecentChangeState.Types.Type.AccessDeleted:
                    return "×";
                case RecentChangeState.Types.Type.Share:
                    return "→";
                default:
                    return string.Empty;
            }
        }

        public RecentChangeState.Types.Type ChangeType { get; set; }

        public string TresorName { get; set; }

        public Icon Icon { get; set; }

        public TresorId TresorId { get; set; }

        public ImageSource Image { get; private set; }

        /// <summary>
        ///     Create new recently changed file instance.
        /// </summary>
        /// <param name="name">name</param>
        /// <param name="fullPathAndFileName">full path               </param>
        /// <param name="changeType">change type               </param>
        public RecentlyChangedFile(string name, string fullPathAndFileName, RecentChangeState.Types.Type changeType)
        {
            ChangeType = changeType;
            Name = name;
            FullPathAndFileName = fullPathAndFileName;
            // The command calls OpenAsync, which reads TresorId at click time, so TresorId has to
            // be set after construction.
            OpenCommand = new AsyncDelegateCommand(async _ => { await OpenAsync(); });
        }

        /// <summary>
        ///     Load icon for file based on file name
        /// </summary>
        public void LoadIconForFile()
        {
            // On failure the error is logged with the file's extension, and Icon keeps its
            // previous value.
            try
            {
                Icon = IconReader.GetLargeFileIcon(Name, IconReader.IconSize.Small, false);
            }
            catch (Exception exception)
            {
                App.Current.Logger.LogErrorAsync($"Cannot request icon for file with extension. Ext:{CommonUtils.GetTrueExtension(Name)}", exception);
            }
        }

        /// <summary>
        /// Above 100 percent DPI it requests the large size with the high-DPI flag, otherwise the
        /// small size; the result replaces Image.
        /// </summary>
        public async Task GetImageAsync()
        {
            var iconService = new IconService();
            var hidpi = ContextEnvironment.GetDpiPercent() > 100;
            Image = await iconService.GetIconAsync(Name, hidpi ? IconReader.IconSize.Large : IconReader.IconSize.Small, hidpi);

        }
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Compares the full paths ordinally, and two null paths count as equal.
        /// </summary>
        private bool Equals(RecentlyChangedFile other)
        {
            return string.Equals(FullPathAndFileName, other.FullPathAndFileName);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Requires the exact runtime type; because the class is sealed, this only rejects
            // objects of other types.
            if (obj.GetType() != GetType())
                return false;
            return Equals((RecentlyChangedFile) obj);
        }

        public override int GetHashCode()
        {
            // A null path hashes to 0, consistent with null paths comparing equal.
            return FullPathAndFileName?.GetHashCode() ?? 0;
        }

        private bool disposed = false;
        /// <summary>
        /// The flag turns repeated calls into no-ops, so Icon is disposed only once.
        /// </summary>
        public void Dispose()
        {
            if (disposed)
                return;

            disposed = true;
            Icon?.Dispose();
        }

        private async Task OpenAsync()
        {
            // Resolves the cloud browser service from the container on each call and passes it the
            // tresor, path and change type.
            await SimpleIoc.Default.GetInstance<ICloudBrowserService>().OpenFileInCloudBrowserAsync(TresorId, FullPathAndFileName, ChangeType);
        }
    }
}
