/*
 * Declares the drive contract: initialization, checks of whether a path lies on the drive, drive
 * type and library status queries, mapping between tresor-relative and file-system paths, CBFS
 * install and remount, and upgrade-ribbon handling. IsDrivePath, GetCurrentDriveType and the two
 * path-mapping lookups answer synchronously. Every other member returns a Task.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Enums;
using WinGuiV5.Utilities;

namespace WinGuiV5.Services.Drive
{
    public interface IDriveService
    {
        Task InitializeAsync();

        bool IsDrivePath(string fsPath);

        /// <summary>
        /// The result is nullable, so callers must handle the case where no drive type is returned.
        /// </summary>
        DriveType.Types.Type? GetCurrentDriveType();

        Task<DriveLibraryStatus> GetDriveLibraryStatusAsync(bool forced = false);

        string GetDrivePathForRelPath(TresorId tresorId, string parentRelPath, string itemName);

        /// <summary>
        /// From a list of file-system paths it returns a single TresorId, one parent relative path
        /// and a list of names, packed in a Tuple read as Item1 to Item3.
        /// </summary>
        System.Tuple<TresorId, string, List<string>> GetCommonTresoIdParentRelPathAndNames(List<string> fsPaths);

        Task<string> GetDfoPathAsync(TresorId tresorId, string relPath);

        Task<CbfsInstallResult> InstallOrUpdateCbfsAsync(MetricsSource source);

        Task RemountCbfsIfNeededAsync();

        /// <summary>
        /// driveType may be null; isSilent defaults to false and source to MetricsSource.Unknown.
        /// </summary>
        Task<bool> UpdateUsedDriveTypeAsync(DriveType.Types.Type? driveType, bool isSilent = false, MetricsSource source = MetricsSource.Unknown);

        Task DismissDriveUpgradeRibbonAsync();

        Task<bool> IsUpgradeDriveRibbonVisibleAsync();

        Task<bool> IsDroppedFromTheCloudAsync(string path);
    }
}
