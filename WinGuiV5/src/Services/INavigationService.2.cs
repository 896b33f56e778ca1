using System.Threading.Tasks;
using System.Windows.Controls;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Services
{
    /// <summary>
    /// Page navigation of the main window; pages are named by string keys.
    /// </summary>
    public interface INavigationService
    {
        /// <summary>
        /// Setting these only records state; NavigateAsync performs the change.
        /// </summary>
        string CurrentPageKey { get; set; }
        string CurrentSubPageKey { get; set; }
        object CurrentPageParam { get; set; }
        VMBase CurrentPageViewModel { get; }

        Task NavigateAsync(string pageKey, object parameter = null);
        Task OpenSettingsAsync(MetricsSource metricsSource, bool isKeyboardShortcut = false);
        Task ClearAsync();
        /// <summary>
        /// Clears only the page with this key, so it is built again on the next visit.
        /// </summary>
        Task ClearAsync(string pageKey);

        /// <summary>
        /// This method removes only free(not static) cached view models for example <see cref="LoadingPageModel"/>
        /// In the reason to increase the usability of the app it has to be called after every successfull
        /// login so it doesnt removes any models which is initialized
        /// only on application startup.
        /// </summary>
        Task ClearCacheablesAsync();
        /// <summary>
        /// The parameter is passed to the previous page's OnNavigatedTo.
        /// </summary>
        Task GoBackAsync(object parameter = null);
        bool CanGoBack();
        /// <summary>
        /// Returns the model built for this page key, for code that needs it without navigating.
        /// </summary>
        ICreatableModel GetPageModel(string pageKey);
        /// <summary>
        /// The argument is the key of the page just reached.
        /// </summary>
        event System.EventHandler<string> NavigationCompleted;

        /// <summary>
        /// Sub-pages render into this host until ResetSubPageHost.
        /// </summary>
        void InitializeSubPageHost(ContentControl host);

        void ResetSubPageHost();
    }
}
