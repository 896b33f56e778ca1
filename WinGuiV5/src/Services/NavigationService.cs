/*
 * Keeps a stack of page views and shows them either in a page host or, for sub pages under Main,
 * in a sub page host. NavigateAsync reuses a view already on the stack or creates one and moves it
 * to the top. It activates that view's cacheable model and deactivates the one below, and for full
 * pages it also disposes the one below. GoBackAsync pops and disposes the top and shows the view
 * beneath it. Initialize must run before any other call, since it creates the stack. Window size
 * follows the page key through the window service, and in Edx mode only the Main and Edx keys can
 * be navigated to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using WinGuiV5.Metrics;
using WinGuiV5.Model;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.View;
using WinGuiV5.ViewModel;
using ViewBase = WinGuiV5.View.ViewBase;

namespace WinGuiV5.Services
{
    public class NavigationService : INavigationService
    {
        /// <summary>
        /// True only when every link of the cache chain is present and HasEdxProduct returns true;
        /// a missing cache counts as not being in Edx mode.
        /// </summary>
        private bool IsEdxMode => _coreService?.Cache?.UserspaceState?.HasEdxProduct() == true;

        public event EventHandler<string> NavigationCompleted;

        public string CurrentPageKey { get; set; }
        /// <summary>
        /// Set only while a sub page is shown under Main and cleared by every full page navigation;
        /// GoBackAsync restores either key from the view type.
        /// </summary>
        public string CurrentSubPageKey { get; set; }

        /// <summary>
        /// Compared by reference in NavigateAsync, so a fresh parameter object always counts as a
        /// different parameter.
        /// </summary>
        public object CurrentPageParam { get; set; }
        /// <summary>
        /// Null while the stack is empty.
        /// </summary>
        public VMBase CurrentPageViewModel => _navigationStack.Count > 0 ? _navigationStack.Peek().ViewModel : null;

        private ContentControl _pageHost;
        private ContentControl _subPageHost;

        /// <summary>
        /// Each view object appears here at most once, because NavigateAsync removes a reused view
        /// before pushing it again.
        /// </summary>
        private ListStack<ViewBase> _navigationStack;

        private readonly IWindowService _windowService;
        private readonly IMainService _mainService;
        private readonly ICoreService _coreService;

        /// <summary>
        /// Guards the removals in ClearFilteredAsync; NavigateAsync serializes on
        /// _navigationSemaphore instead.
        /// </summary>
        private readonly SemaphoreSlim _navigationStackSemaphore;
        /// <summary>
        /// Max count 1, so at most one NavigateAsync runs at a time; a second call waits until the
        /// first finishes, including its awaited OnNavigatedToAsync.
        /// </summary>
        private readonly SemaphoreSlim _navigationSemaphore;

        public NavigationService(IWindowService windowService, IMainService mainService, ICoreService coreService)
        {
            _windowService = windowService;
            _mainService = mainService;
            _coreService = coreService;
            _navigationStackSemaphore = new SemaphoreSlim(1);
            _navigationSemaphore = new SemaphoreSlim(1, 1);
        }

        /// <summary>
        /// Must run before any navigation, CanGoBack or clear, since until then the stack is null.
        /// Calling it again starts an empty stack without disposing the views of the old one.
        /// </summary>
        public void Initialize(ContentControl host)
        {
            _pageHost = host;
            _navigationStack = new ListStack<ViewBase>();
        }

        /// <summary>
        /// Re-shows the sub page that was current, by key, in the new host. The navigation is
        /// started without being awaited, so this returns before it completes.
        /// </summary>
        public void InitializeSubPageHost(ContentControl host)
        {
            _subPageHost = host;
            if (CurrentSubPageKey.IsNotNullOrEmpty())
            {
                TaskUtilities.FireAndForgetQuietAsync(NavigateAsync(CurrentSubPageKey), null);
            }
        }

        /// <summary>
        /// After this, navigating to or back onto a sub page throws InvalidOperationException until
        /// InitializeSubPageHost sets a host again.
        /// </summary>
        public void ResetSubPageHost()
        {
            _subPageHost = null;
        }

        /// <summary>
        /// Example: a stack of the first page and Main gives 2, so going back is allowed once;
        /// after that the count is 1.
        /// </summary>
        public bool CanGoBack()
        {
            // we do not want to navigate to the first loadingpage
            return _navigationStack.Count > 1;
        }

        /// <summary>
        /// A null parameter keeps the existing CurrentPageParam rather than clearing it, and that
        /// value is handed to the page shown. Unlike NavigateAsync, this does not wait on the
        /// navigation semaphore.
        /// </summary>
        public async Task GoBackAsync(object parameter = null)
        {
            if (!CanGoBack())
            {
                return;
            }

            if (parameter != null)
            {
                CurrentPageParam = parameter;
            }

            // The popped page is deactivated first, then its model and its view are disposed in
            // separate HandleExceptions calls, each with its own message.
            var currentPage = _navigationStack.Pop();
            if (currentPage.Model is ICacheableModel cacheableModel)
            {
                cacheableModel.IsActive = false;
            }

            ErrorHandlerUtils.HandleExceptions(() => currentPage.Model?.Dispose(), $"Dispose of previous page model threw an exception");
            ErrorHandlerUtils.HandleExceptions(() => (currentPage as IDisposable)?.Dispose(), $"Dispose of previous page view threw an exception");

            // Peek leaves this page on the stack, where it becomes the current page.
            var previousPage = _navigationStack.Peek();
            previousPage.NavigationParameter = CurrentPageParam;

            if (previousPage.IsSubPage)
            {
                if (_subPageHost == null)
                {
                    throw new InvalidOperationException($"SubPageHost is not set!");
                }

                _subPageHost.Content = previousPage;
            }
            else
            {
                _pageHost.Content = previousPage;
            }

            // Runs after the page is already in its host and sees the NavigationParameter set
            // above.
            await previousPage.OnNavigatedToAsync();

            if (previousPage.Model is ICacheableModel cachedModel)
            {
                cachedModel.IsActive = true;
            }

            // determine the key of the previous page
            var pageType = previousPage.GetType();
            // Reverse lookup from view type to key. TresorsView2 is registered under both Tresors
            // and Engage, so FirstOrDefault returns whichever of those the dictionary enumerates
            // first, not necessarily the key the page was opened with. An unregistered type gives
            // a null key, which skips the key update and the resize and is passed on to
            // NavigationCompleted.
            var previousKey = Pages.PageKeys.FirstOrDefault(p => p.Value == pageType).Key;

            // determine the option to resize
            if (!string.IsNullOrEmpty(previousKey))
            {
                if (previousPage.IsSubPage)
                {
                    CurrentSubPageKey = previousKey;
                }
                else
                {
                    CurrentPageKey = previousKey;
                }

                // Uses CurrentPageKey even when a sub page was restored, so the window keeps the
                // size of the hosting page.
                _windowService.Resize(CurrentPageKey, IsEdxMode);
            }

            NavigationCompleted?.Invoke(this, previousKey);
        }

        /// <summary>
        /// Returns without navigating for an unknown key or an unknown TresorsView2 key, after
        /// logging it, and silently when Edx mode blocks the key.
        /// </summary>
        public async Task NavigateAsync(string pageKey, object parameter = null)
        {
            using (await _navigationSemaphore.UseWaitAsync())
            {
                // Refuse navigating to the current page with the same parameter, and from Main to Main
                if (CurrentPageKey == pageKey && CurrentPageParam == parameter || CurrentPageKey == Pages.Main && pageKey == Pages.Main)
                {
                    // The parameter test is by reference, so the same key with a new parameter
                    // object does not throw.
                    throw new InvalidOperationException($"Navigation to the same page.");
                }

                // Set before the key checks, so it keeps the new value even when one of the early
                // returns below is taken.
                CurrentPageParam = parameter;

                if (!Pages.PageKeys.ContainsKey(pageKey))
                { 
                    await App.Current.Logger.LogErrorAsync($"{pageKey} page not found in PageKeys!");
                    return;
                }

                // With an Edx product only Main and Edx can be opened; any other key returns
                // without logging or throwing. A null cache skips this check.
                if (pageKey != Pages.Main)
                {
                    if (_coreService.Cache?.UserspaceState.HasEdxProduct() == true && pageKey != Pages.Edx)
                    {
                        return;
                    }
                }

                Type pageType = Pages.PageKeys[pageKey];

                ViewBase view = null;
                // TresorsView2 serves both Tresors and Engage, so the stacked view is matched by
                // its view model's filtering type rather than by type alone.
                if (pageType == typeof(TresorsView2))
                {
                    switch (pageKey)
                    {
                        case Pages.Engage:
                            view = _navigationStack.FirstOrDefault(x => (x.DataContext as TresorsPage2ViewModel) is { CloudBrowserFilteringType: CloudBrowserFilteringType.EngageRooms });
                            break;
                        case Pages.Tresors:
                            view = _navigationStack.FirstOrDefault(x => (x.DataContext as TresorsPage2ViewModel) is { CloudBrowserFilteringType: CloudBrowserFilteringType.Tresors });
                            break;
                        default:
                            await App.Current.Logger.LogErrorAsync($"unknown usage of CloudBrowser: {pageKey}");
                            return;
                    }
                }
                else
                {
                    view = _navigationStack.FirstOrDefault(x => x.GetType() == pageType);
                }

                // Activator needs a public parameterless constructor on the view type.
                ViewBase newPage = view ?? (ViewBase)Activator.CreateInstance(pageType);
                // A reused TresorsView2 was found by an already set filtering type, so only a new
                // view is changed here.
                UpdateCloudBrowserFilteringIfNeeded(pageKey, newPage);

                bool reInitModel = view != null;

                newPage.NavigationParameter = CurrentPageParam;
                // The view gets its parameter and OnNavigatedToAsync before it is placed in a host
                // or pushed.
                await newPage.OnNavigatedToAsync();

                if (newPage.Model is ICacheableModel cachedModel)
                {
                    if (reInitModel)
                    {
                        // A reused model is re-initialized with the parameter, or with null when
                        // the parameter is not an IModelInputParameters; a new model is not.
                        cachedModel.Reinit(newPage.NavigationParameter as IModelInputParameters);
                    }

                    cachedModel.IsActive = true;
                }

                if (reInitModel)
                {
                    // Removed here and pushed again below, so a revisited page moves to the top
                    // instead of appearing twice.
                    _navigationStack.Remove(view);
                }

                if (newPage.IsSubPage)
                {
                    // Sub pages are shown only inside Main and leave CurrentPageKey as Main.
                    if (CurrentPageKey != Pages.Main)
                    {
                        throw new InvalidOperationException($"Navigation to a subpage while host is not main!");
                    }

                    if (_subPageHost == null)
                    {
                        throw new InvalidOperationException($"SubPageHost is not set!");
                    }

                    SelectTabOnMainWindow(pageKey);

                    _subPageHost.Content = newPage;
                    CurrentSubPageKey = pageKey;
                }
                else
                {
                    _pageHost.Content = newPage;
                    CurrentPageKey = pageKey;
                    // A full page replaces Main, so the sub page key is dropped.
                    CurrentSubPageKey = null;
                }

                // Peek returns the current top, which excludes a reused view because it was
                // removed above. With one page or none on the stack nothing is deactivated or
                // disposed, so a stack holding only the first page keeps it untouched when the
                // next page opens.
                if (_navigationStack.Count > 1)
                {
                    var previousPage = _navigationStack.Peek();

                    if (previousPage.Model is ICacheableModel previousModel)
                    {
                        previousModel.IsActive = false;
                    }

                    // Only a full page change disposes the previous page; a sub page switch just
                    // deactivates it. The disposed view stays on the stack beneath the new page.
                    if (!newPage.IsSubPage)
                    {

                        ErrorHandlerUtils.HandleExceptions(() => previousPage.Model?.Dispose(), $"Dispose of previous page model threw an exception");
                        ErrorHandlerUtils.HandleExceptions(() => (previousPage as IDisposable)?.Dispose(), $"Dispose of previous page view threw an exception");
                    }
                }

                _navigationStack.Push(newPage);

                // do the resizing
                if (!newPage.IsSubPage)
                {
                    // Sub pages keep the window size of Main.
                    _windowService.Resize(pageKey, IsEdxMode);
                }

                NavigationCompleted?.Invoke(this, pageKey);
            }
        }

        /// <summary>
        /// Fills the filtering type only while it is Unset. Keys other than Engage and Tresors
        /// leave it Unset.
        /// </summary>
        private void UpdateCloudBrowserFilteringIfNeeded(string pageKey, ViewBase view)
        {
            if (view.DataContext is TresorsPage2ViewModel model && model.CloudBrowserFilteringType == CloudBrowserFilteringType.Unset)
            {
                switch (pageKey)
                {
                    case Pages.Engage:
                        model.CloudBrowserFilteringType = CloudBrowserFilteringType.EngageRooms;
                        break;
                    case Pages.Tresors:
                        model.CloudBrowserFilteringType = CloudBrowserFilteringType.Tresors;
                        break;
                }
            }
        }

        public async Task OpenSettingsAsync(MetricsSource metricsSource, bool isKeyboardShortcut = false)
        {
            // A repeat call while Settings is current neither navigates nor logs a metric.
            if (CurrentPageKey == Pages.Settings)
            {
                return; // already open
            }

            await NavigateAsync(Pages.Settings);
            // Logged on the thread pool after NavigateAsync, including when it returned without
            // navigating, but not when it threw.
            await Task.Run(() =>
            {
                var classicData = new Dictionary<string, string>
                {
                    { "source", metricsSource.SourceToString() },
                    { "iskeyboardshortcut", isKeyboardShortcut.ToMetricsBool() }
                };
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Settings, classicData);
            });
        }
        
        public async Task OpenEdxSettingsAsync(MetricsSource metricsSource)
        {
            // A new parameter object each call never equals CurrentPageParam, so calling this
            // while Edx is current navigates again instead of throwing.
            await NavigateAsync(Pages.Edx, new EdxTabViewNavigationParameter{ SelectedSubTab = EdxTabSubTabs.Settings });
            await Task.Run(() =>
            {
                var classicData = new Dictionary<string, string>
                {
                    { "source", metricsSource.SourceToString() },
                    { "iskeyboardshortcut", false.ToMetricsBool() }
                };
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Settings, classicData);
            });
        }


        /// <summary>
        /// Matches by view type only, so for Tresors and Engage it returns the model of whichever
        /// TresorsView2 the stack yields first. An unregistered key throws KeyNotFoundException; a
        /// page not on the stack gives null.
        /// </summary>
        public ICreatableModel GetPageModel(string pageKey)
        {
            Type pageType = Pages.PageKeys[pageKey];
            return _navigationStack.FirstOrDefault(x => x.GetType() == pageType)?.Model;
        }

        /// <summary>
        /// The element of that name in the page of that key on the navigation stack; null when the
        /// page is not on the stack or has no such element.
        /// </summary>
        public T GetElementFromPage<T>(string pageKey, string elementName) where T : class
        {
            // An unregistered key throws KeyNotFoundException from this lookup.
            Type pageType = Pages.PageKeys[pageKey];
            return _navigationStack.FirstOrDefault(x => x.GetType() == pageType)?.FindName(elementName) as T;
        }

        private void SelectTabOnMainWindow(string pageKey)
        {
            // Needs IMainService.Initialize to have run; the tab is selected by the page key
            // itself.
            MainWindowViewModel mainWindowVm = _mainService.MainModel.MainWindowVm;
            mainWindowVm.ClearAllSelection();
            mainWindowVm.SelectedTab = pageKey;
        }

        /// <summary>
        /// Disposes and removes the matching views on the UI thread. A null filter matches every
        /// view.
        /// </summary>
        private Task ClearFilteredAsync(Func<ViewBase, bool> filter = null)
        {
            // Runs on the UI dispatcher; the returned task completes once the removal there is
            // done.
            return Application.Current.Dispatcher.InvokeAsync(() =>
            {
                var filterFn = filter ?? (_ => true);
                _navigationStackSemaphore.Wait();
                try
                {
                    // Copied with ToList so the loop does not enumerate the stack it removes from.
                    var navStack = _navigationStack.Where(filterFn).ToList();
                    foreach (var view in navStack)
                    {
                        ErrorHandlerUtils.HandleExceptions(() => view.Model?.Dispose(), $"Dispose of page model in ClearAsync threw an exception");
                        ErrorHandlerUtils.HandleExceptions(() => (view as IDisposable)?.Dispose(), $"Dispose of page view in ClearAsync threw an exception");
                        _navigationStack.Remove(view);
                    }
                }
                finally
                {
                    _navigationStackSemaphore.Release();
                }
            }).Task;
        }

        public Task ClearAsync()
        {
            return ClearFilteredAsync();
        }

        public Task ClearAsync(string pageKey)
        {
            // Matches by type, so clearing Tresors or Engage removes both TresorsView2 views. The
            // key is looked up per view, so an unregistered key faults the task only when the
            // stack is not empty.
            return ClearFilteredAsync(view => view.GetType() == Pages.PageKeys[pageKey]);
        }

        public Task ClearCacheablesAsync()
        {
            return ClearFilteredAsync(view => view.Model is ICacheableModel);
        }

        /// <summary>
        /// Opens a deep link for the given id, target and relPath in the browser and then logs a
        /// navigation metric. A failure to get the link shows a toast and is logged, and the metric
        /// is still sent afterwards.
        /// </summary>
        public async Task OpenInEngageAsync(object metricsSource, Zenlavo.AsyncCore.ManagedWrapper.TresorId id, Zenlavo.AsyncApi.Messages.CreateDataRoomDeepLink.Types.DeepLinkTarget target, string relPath)
        {
            try
            {
                var generateTresorDataRoomDeepLinkRequest = await _coreService.Core.CreateDataRoomDeepLinkAsync(id, target, relPath);
                var generateTresorDataRoomDeepLinkResponse = generateTresorDataRoomDeepLinkRequest.Result;
                var url = generateTresorDataRoomDeepLinkResponse.Url_;

                CommonUtils.NavigateToWebsite(url, UTMsource.App);
            }
            catch (Exception ex)
            {
                ToastManager.Instance.ShowToastNotification(Properties.Resources.UnknownError_ContactSupport, MessageBoxIconTypes.Error);
                await App.Current.Logger.LogErrorAsync("failed to get Dataroom deeplink", ex);
            }

            // Any metricsSource that is not a MetricsSource is reported as Unknown.
            var source = MetricsSource.Unknown;
            if (metricsSource is MetricsSource metricsSourceType)
            {
                source = metricsSourceType;
            }

            // Stays unset without a relPath and becomes error when the lookup throws, so the
            // metric is logged either way.
            var fileId = "unset";
            if (!string.IsNullOrEmpty(relPath))
            {
                try
                {
                    fileId = (await _coreService.Core.GetRelPathInfoAsync(id, relPath)).Result.FileId;
                }
                catch
                {
                    fileId = "error";
                }
            }

            // The container id is read from the cached entry for id, outside any try.
            new Metrics.Engage.EngageMetrics.Types.CloudBrowser_NavigateToRoomInEngage() 
            { 
                Source = source.ConvertMetricsSource(),
                FileId = fileId,
                ContainerId = _coreService.Cache.Tresors[id].Proto.ContainerId
            }.Log();
        }
    }
}
