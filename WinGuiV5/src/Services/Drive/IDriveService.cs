namespace WinGuiV5.Services.Drive
{
    using System;
    using System.Threading.Tasks;
    using Zenlavo.AsyncCore.ManagedWrapper;

    using WinGuiV5.Enums;
    using WinGuiV5.Utilities;
    using WinGuiV5.ViewModel;
    using Zenlavo.AsyncApi.Messages;
    using System.Collections.Generic;
    using System.Linq;
    using System.Management;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using Zenlavo.AsyncApi;
    using WinGuiV5.Windows;

    /// <summary>
    /// Interface for DriveService.
    /// </summary>
    public interface IDriveService
    {
        /// <summary>
        /// Initalizes the drive service.
        /// </summary>
        Task InitializeAsync();

        /// <summary>
        /// Determines whether the specified path is a Drive path.
        /// </summary>
        /// <param name="fsPath">File system path to be checked.</param>
        /// <returns>
        ///     <c>true</c> if is drive path; otherwise, <c>false</c>.
        /// </returns>
        bool IsDrivePath(string fsPath);

        /// <summary>
        /// Gets the current type of drive.
        /// </summary>
        /// <returns>The DriveType.</returns>
        DriveType.Types.Type? GetCurrentDriveType();

        /// <summary>
        /// Checks if CBFS is unconditionally enabled.
        /// </summary>
        /// <returns>Whether CBFS is unconditionally enabled.</returns>
        bool IsWebDavDriveEnabled();

        /// <summary>
        /// Gets the drive library status asynchronous.
        /// </summary>
        /// <param name="forced"> The forced. </param>
        /// <returns>DriveLibraryStatus.</returns>
        Task<DriveLibraryStatus> GetDriveLibraryStatusAsync(bool forced = false);

        /// <summary>
        /// Return Drive path for a specific Tresor-relative path.
        /// </summary>
        /// <param name="tresorId">The Tresor ID.</param>
        /// <param name="parentRelPath">The parent relative path.</param>
        /// <param name="itemName">The item name.</param>
        /// <returns>The drive path.</returns>
        string GetDrivePathForRelPath(TresorId tresorId, string parentRelPath = "", string itemName = "");

        /// <summary>
        /// Returns the common parent.
        /// </summary>
        /// <param name="fsPaths"> The File system Paths.</param>
        /// <returns> Tresor ID, Rel path, List of names.</returns>
        Tuple<TresorId, string, List<string>> GetCommonTresoIdParentRelPathAndNames(List<string> fsPaths);

        /// <summary>
        /// Gets the drive less open in warning.
        /// </summary>
        /// <param name="tresorId">The tresor id.</param>
        /// <param name="relPath">The rel path.</param>
        /// <returns>The DFO path.</returns>
        Task<string> GetDfoPathAsync(TresorId tresorId, string relPath);

        /// <summary>
        /// Checks if CBFS is installed and installs / updates it if necessary.
        /// </summary>
        /// <returns>The installation result.</returns>
        Task<CbfsInstallResult> InstallOrUpdateCbfsAsync(MetricsSource source);

        /// <summary>
        /// Remount CBFS if needed
        /// REASON: Because setting settind does not change anything under CBFS config this is the best we can live with this.
        /// </summary>
        Task RemountCbfsIfNeededAsync();

        /// <summary>
        /// Updates the drive type used in drive settings after successful registration.
        /// </summary>
        /// <param name="driveType">The drive type.</param>
        /// <param name="isSilent">Should it be quiet (no sync, no balloon, no popup, etc.).</param>
        ///  <param name="source">Designates the page from where the dialog was opened.</param>
        /// <returns>Whether the process was successful or not.</returns>
        Task<bool> UpdateUsedDriveTypeAsync(DriveType.Types.Type? driveType, bool isSilent = false, MetricsSource source = MetricsSource.Unknown);

        /// <summary>
        /// Dismisses the drive upgrade Ribbon.
        /// </summary>
        /// <returns>Task.</returns>
        Task DismissDriveUpgradeRibbonAsync();

        /// <summary>
        /// Determines whether to show the upgrade drive ribbon.
        /// </summary>
        /// <returns>If it should be shown.</returns>
        Task<bool> IsUpgradeDriveRibbonVisibleAsync();
    }
}
