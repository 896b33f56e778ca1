/*
 * Switches the favorites sidebar on or off for the current user. It stores the choice in the
 * global data, then creates or deletes the OsManager's favorites link and sets or deletes the
 * favorites in the context environment.
 */
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Services;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities.AsyncApiExtensions;

namespace WinGuiV5.Utilities
{
    public static class SidebarHelper
    {
        public static void SetSidebar(bool turnOn)
        {
            var userSpecific = SimpleIoc.Default.GetInstance<IUserSpecificObjectsService>();
            GlobalData globalData = userSpecific.UserSpecificObjects.Global.GlobalSpecificData;
            var osManager = userSpecific.UserSpecificObjects.OsManager;

            globalData.EnableFavorites = turnOn;

            if (turnOn)
            {
                osManager.CreateFavoritesLink(true);
                ContextEnvironment.SetFavorites();
            }
            else
            {
                osManager.DeleteFavoritesLink();
                ContextEnvironment.DeleteFavourites();
            }
        }


    }
}
