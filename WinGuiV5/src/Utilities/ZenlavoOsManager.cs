/*
 * Maintains shell shortcuts and folder icons for tresors. CreateFavoritesForTresors gives each
 * tresor with a local path a unique link name in a "Tresors" folder under the hidden user-profile
 * temp path. It deletes links whose names are no longer wanted, creates the missing ones, and then
 * calls CreateFavoritesLink. That call adds a "Synced tresors" shortcut to the profile's Links
 * folder, governed by two GlobalData flags. SetFolderTresorIconAsync applies or clears a folder
 * icon and remembers which paths it has already set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using static Zenlavo.AsyncApi.Messages.Log.Types;
using WinGuiV5.ThirdParty;
using WinGuiV5.ZenlavoModel;



namespace WinGuiV5.Utilities
{
    public class ZenlavoOsManager
    {
        private GlobalData InnerGlobalData { get; set; }
        /// <summary>
        /// Set by CreateFavoritesForTresors; CreateFavoritesLink uses it as the shortcut target, so
        /// it is null until that method has run.
        /// </summary>
        private string favoritesBaseDir;
        /// <summary>
        /// Maps link name to local folder path; rebuilt on each CreateFavoritesForTresors call.
        /// </summary>
        private Dictionary<string, string> favoritesDirToRealDir;
        /// <summary>
        /// Paths that received a folder icon from this instance, so repeated non-forced calls skip
        /// them.
        /// </summary>
        private List<string> setForPath = new List<string>();

        public ZenlavoOsManager(string email, GlobalData innerGlobal)
        {
            InnerGlobalData = innerGlobal;
        }

	    public void CreateFavoritesForTresors(TresorInfoToHandle[] tresors)
	    {
		    ITresorLinkManager linkManager = LnkFileLinkManager.Instance;
            var userProfileTempPath = ContextEnvironment.GetUserProfileTempPath();
		    favoritesBaseDir = ContextEnvironment.ProvidePathFromString(MyPath.Combine(true, userProfileTempPath, "Tresors"));
            HideFolder(userProfileTempPath);
            var existedFavoriteLinkNames = linkManager.GetLinkNames(favoritesBaseDir);

		    // Tresors are ordered by URI and then by name, then grouped by name, and the index
		    // gives each one's position in its group. Three tresors named "Docs" get indexes 0, 1
		    // and 2.
		    var named = tresors.Where(x => x.LocalPath != null).OrderBy(x => x.TresorUri).ThenBy(x => x.Name).GroupBy(x => x.Name).SelectMany(x => x.Select((y, i) => new{ y.Name, Index = i, y.LocalPath })).ToList();
		    this.favoritesDirToRealDir = named.Where(x => x.Index == 0).ToDictionary(x => x.Name, x => x.LocalPath);
		    // Later duplicates get " (n)", starting from index plus one and skipping taken names.
		    // "Docs" at index 1 becomes "Docs (2)", unless a tresor is itself named "Docs (2)", in
		    // which case it becomes "Docs (3)".
		    foreach (var dup in named.Where(x => x.Index > 0))
		    {
			    int n = dup.Index + 1;
			    while (favoritesDirToRealDir.ContainsKey(dup.Name + " (" + n + ")"))
			    {
				    n++;
			    }
			    favoritesDirToRealDir.Add(dup.Name + " (" + n + ")", dup.LocalPath);
		    }
		
		    // Existing links are compared by name only, and links that are still wanted are left
		    // untouched. A failure to delete or create one link is ignored so the others still go
		    // ahead.
		    string[] removedTresors = existedFavoriteLinkNames.Except(favoritesDirToRealDir.Keys).ToArray();
		    foreach (string removedTresor in removedTresors)
		    {
			    try
			    {
				    linkManager.DeleteLink(favoritesBaseDir, removedTresor);
			    }
			    catch { }
		    }
		    foreach (string newTresor in favoritesDirToRealDir.Keys.Except(existedFavoriteLinkNames))
		    {
			    try
			    {
                    // The icon choice comes from the first tresor whose local path matches the new
                    // link's target.
                    bool isNewType = tresors.First(x => x.LocalPath == favoritesDirToRealDir.First(y => y.Key == newTresor).Value).IsNewType;
				    linkManager.CreateLink(favoritesBaseDir, newTresor.RemoveIllegalCharsFromFilename(), favoritesDirToRealDir[newTresor], GetFolderIconPath(isNewType));
			    }
			    catch { }
		    }
            CreateFavoritesLink();
	    }

        /// <summary>
        /// The first call ever (FavoritesCreated false) creates the shortcut and sets both flags.
        /// Later, if favorites are enabled but the shortcut file is gone, a non-forced call turns
        /// EnableFavorites off instead of recreating it. A forced call skips that check and
        /// recreates the shortcut while EnableFavorites is true.
        /// </summary>
        internal void CreateFavoritesLink(bool forced = false)
        {
            var linkPath = ContextEnvironment.GetUserProfilePath() + @"\Links\Synced tresors.lnk";
            try
            {
                if (!forced && InnerGlobalData.FavoritesCreated && InnerGlobalData.EnableFavorites && !File.Exists(linkPath))
                {
                    InnerGlobalData.EnableFavorites = false;
                }

                if (!InnerGlobalData.FavoritesCreated || InnerGlobalData.EnableFavorites)
                {
                    CreateLink(linkPath, favoritesBaseDir);

                    if (!InnerGlobalData.FavoritesCreated)
                    {
                        InnerGlobalData.FavoritesCreated = true;
                        InnerGlobalData.EnableFavorites = true;
                    }
                }
            }
            catch (Exception e)
            {
                App.Current.Logger.LogAsync("Cannot create favourites base directory link.", e, Severity.Notice);
            }
        }

        internal void DeleteFavoritesLink()
        {
            var linkPath = ContextEnvironment.GetUserProfilePath() + @"\Links\Synced tresors.lnk";
            try
            {
                File.Delete(linkPath);
            }
            catch (Exception e)
            {
                App.Current.Logger.LogAsync("Cannot delete favourites base directory link.", e, Severity.Notice);
            }
        }

        /// <summary>
        /// isV3 true selects "folder_new.ico", otherwise "folder.ico"; both are in the default
        /// directory.
        /// </summary>
        private string GetFolderIconPath(bool isV3)
        {
            return Path.Combine(CommonUtils.FixPath(ContextEnvironment.DefaultZenlavoDirectory), isV3 ? "folder_new.ico" : "folder.ico");
        }

	    /// <summary>
	    /// clear removes the icon and forgets the path whatever the settings. Otherwise favorite
	    /// tresor paths are skipped, nothing happens while folder icons are disabled, and a path
	    /// already set is only redone when forced.
	    /// </summary>
	    public async Task SetFolderTresorIconAsync(string path, bool clear, bool forced = false, bool isNew = false)
	    {
		    if (clear)
		    {
			    await ContextEnvironment.SetFolderIconAsync(path, null);
                if (this.setForPath.Contains(path))
                {
                    this.setForPath.Remove(path);
                }
            }
		    else if (!ContextEnvironment.IsFavoriteTresor(path))
		    {
                if (!InnerGlobalData.EnableFolderIcons)
                {
                    return;
                }
                if (forced || !this.setForPath.Contains(path))
                {
                    if (!this.setForPath.Contains(path))
                    {
                        this.setForPath.Add(path);
                    }
                    await ContextEnvironment.SetFolderIconAsync(path, GetFolderIconPath(isNew));
			    }
		    }
	    }

	    /// <summary>
	    /// No shortcut is saved unless the target directory exists. The icon falls back to the
	    /// running assembly's location when iconPath is null, and errors on save are swallowed.
	    /// </summary>
	    public static void CreateLink(string linkPath, string target, string iconPath = null)
	    {
		    string containingDirectoryName = MyPath.GetContainingDirectoryName(linkPath);
		    if (containingDirectoryName != null && !Directory.Exists(containingDirectoryName))
		    {
			    // Treat exceptions in call-places
			    Directory.CreateDirectory(containingDirectoryName);
		    }
		    if (!Directory.Exists(target))
		    {
			    return;
		    }
		    using (ShellLink shellLink = new ShellLink())
		    {
			    shellLink.Target = target;
			    shellLink.WorkingDirectory = MyPath.GetContainingDirectoryName(target);
			    shellLink.IconPath = iconPath ?? Assembly.GetExecutingAssembly().Location;
			    shellLink.Description = Properties.Resources.Misc_ZenlavoFavoritesDescription;
			    shellLink.DisplayMode = ShellLink.LinkDisplayMode.edmNormal;
			    try
			    {
				    shellLink.Save(linkPath);
			    }
			    catch (COMException)
			    {
				    //Do not throw, We do not want to stop the running process because of a failed favourites creation.
			    }
			    catch (Exception)
			    {
				    //Do not throw, We do not want to stop the running process because of a failed favourites creation.
			    }
		    }
	    }

	    /// <summary>
	    /// Returns true also when the directory does not exist; returns false only if reading or
	    /// setting the attributes threw.
	    /// </summary>
	    public static bool HideFolder(string path)
	    {
		    try
		    {
			    DirectoryInfo di = new DirectoryInfo(path);
			    if (di.Exists)
			    {
				    di.Attributes |= FileAttributes.Hidden;
			    }
			    return true;
		    }
		    catch (Exception e)
		    {
			    App.Current.Logger.LogAsync("Error while hiding directory!", e, Zenlavo.AsyncApi.Messages.Log.Types.Severity.Notice);
			    return false;
		    }
	    }

        /// <summary>
        /// Either check is enough on its own. Every exception from opening the mutex, not only its
        /// absence, is read as no installation in progress.
        /// </summary>
        public static bool IsAnMsiInstallationInProgress()
        {
            if (ContextEnvironment.IsProcessRunning("msiexec"))
            {
                return true;
            }
            //There is another way, if a msiexec process is not visible for this process: After 10 second the MSI installation helper setup a mutex which is named "Global\_MSIExecute"
            try
            {
                // Attempt to open the named system-wide mutex.
                using (Mutex.OpenExisting("Global\\_MSIExecute"))
                {
                    // The mutex exists, meaning MSI installation is in progress.
                    return true;
                }
            }
            catch(Exception)
            {
                // The mutex does not exist, meaning no installation is currently in progress.
                return false;
            }
        }
    }
}
