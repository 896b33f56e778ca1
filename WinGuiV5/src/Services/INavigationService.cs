/*
 * Declares page navigation by string key. It exposes the current page key, sub page key, parameter
 * and view model. It can navigate and go back, clear pages or cached pages, open settings and
 * other targets, and raise a NavigationCompleted event that carries a string. A sub page host
 * ContentControl is set through InitializeSubPageHost and reset through ResetSubPageHost.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Controls;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Services
{
    public interface INavigationService
    {
        string CurrentPageKey { get; set; }
        string CurrentSubPageKey { get; set; }
        object CurrentPageParam { get; set; }
        VMBase CurrentPageViewModel { get; }
        Task NavigateAsync(string pageKey, object parameter = null);
        Task OpenSettingsAsync(MetricsSource metricsSource, bool isKeyboardShortcut = false);
        Task OpenEdxSettingsAsync(MetricsSource systemMenu);
        Task ClearAsync();
        /// <summary>
        /// This overload clears only the page for the given key.
        /// </summary>
        Task ClearAsync(string pageKey);
        Task ClearCacheablesAsync();

        Task GoBackAsync(object parameter = null);

        /// <summary>
        /// metricsSource is typed object here, unlike the MetricsSource parameters elsewhere.
        /// </summary>
        Task OpenInEngageAsync(object metricsSource, TresorId id, CreateDataRoomDeepLink.Types.DeepLinkTarget target, string relPath);

        bool CanGoBack();

        ICreatableModel GetPageModel(string pageKey);

        /// <summary>
        /// T must be a reference type; the element is looked up by name on the page for pageKey.
        /// </summary>
        T GetElementFromPage<T>(string pageKey, string elementName) where T : class;

        event EventHandler<string> NavigationCompleted;

        void InitializeSubPageHost(ContentControl host);

        void ResetSubPageHost();
    }
}
