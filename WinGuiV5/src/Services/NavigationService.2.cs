using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.View;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Services
{
  public class NavigationService : INavigationService
  {
    #region Fields

    /// <summary>
    /// Host for regular pages; subpages go into _subPageHost, which only exists while the main page
    /// is shown.
    /// </summary>
    private ContentControl _pageHost;
    private ContentControl _subPageHost;
    /// <summary>
    /// Back history with the current page on top. A page type appears at most once, because
    /// NavigateAsync removes an existing instance before pushing it again.
    /// </summary>
    private ListStack<ViewBase> _navigationStack;
    private readonly IWindowService _windowService;
    private readonly IMainService _mainService;

    /// <summary>
    /// Guards stack edits made by the Clear methods on a thread-pool thread; NavigateAsync and
    /// GoBackAsync take it around their own stack accesses.
    /// </summary>
    private readonly SemaphoreSlim _navigationStackSemaphore;

    /// <summary>
    /// Serialises NavigateAsync calls so two navigations cannot interleave their host and key
    /// updates.
    /// </summary>
    private readonly SemaphoreSlim _navigationSemaphore;
    
    #endregion Fields

    #region Events

    public event EventHandler<string> NavigationCompleted;

    #endregion Events

    #region Properties

    public string CurrentPageKey { get; set; }

    public string CurrentSubPageKey { get; set; }

    public object CurrentPageParam { get; set; }

    /// <summary>
    /// Null when nothing has been navigated to yet.
    /// </summary>
    public VMBase CurrentPageViewModel
    {
      get
      {
        return _navigationStack.Count > 0 ? _navigationStack.Peek().ViewModel : null;
      }
    }

    #endregion Properties

    #region Constructors

    public NavigationService(IWindowService windowService, IMainService mainService)
    {
      _windowService = windowService;
      _mainService = mainService;
      _navigationStackSemaphore = new SemaphoreSlim(1);
      _navigationSemaphore = new SemaphoreSlim(1, 1);
    }

    #endregion Constructors

    #region Public methods

    /// <summary>
    /// Must run before any other member, since the stack is created here; it also drops any earlier
    /// history.
    /// </summary>
    public void Initialize(ContentControl host)
    {
      _pageHost = host;
      _navigationStack = new ListStack<ViewBase>();
    }

    public void InitializeSubPageHost(ContentControl host)
    {
      _subPageHost = host;
      // A subpage chosen before the host existed is shown now that the host is available.
      if (CurrentSubPageKey.IsNotNullOrEmpty())
      {
        TaskUtilities.FireAndForgetQuietAsync(NavigateAsync(CurrentSubPageKey));
      }
    }

    public void ResetSubPageHost()
    {
      _subPageHost = null;
    }

    /// <summary>
    /// Needs at least two entries: the current page and one to return to.
    /// </summary>
    public bool CanGoBack()
    {
      return _navigationStack.Count > 1;
    }

    /// <summary>
    ///   Removes the current page in the navigation history and goes back to the previous one. Optionally changes the current page's NavigationParameter
    /// </summary>
    /// <param name="parameter"></param>
    public async Task GoBackAsync(object parameter = null)
    {
      // With a single page there is nothing to pop, so the call is a no-op.
      if (!CanGoBack())
      {
        return;
      }

      if (parameter != null)
      {
        CurrentPageParam = parameter;
      }

      //clean up page
      var currentPage = await UseNavigationStackAsync(() => _navigationStack.Pop());
      if (currentPage.Model is ICacheableModel cacheableModel)
      {
        cacheableModel.IsActive = false;
      }

      // Failures while disposing are logged and swallowed so going back still completes.
      ErrorHandlerUtils.HandleExceptions(() => currentPage.Model?.Dispose(), "Dispose of previous page model threw an exception");

      ErrorHandlerUtils.HandleExceptions(() => (currentPage as IDisposable)?.Dispose(), "Dispose of previous page view threw an exception");

      var previousPage = await UseNavigationStackAsync(() => _navigationStack.Peek());
      // The previous page gets the current parameter, which is either the one passed in or
      // whatever the last navigation left behind.
      previousPage.NavigationParameter = CurrentPageParam;

      if (previousPage.IsSubPage)
      {
        if (_subPageHost == null)
        {
          throw new InvalidOperationException("SubPageHost is not set!");
        }
        _subPageHost.Content = previousPage;
      }
      else
      {
        _pageHost.Content = previousPage;
      }

      // Models are activated only after the page has finished its own navigated-to work, the same
      // order NavigateAsync uses.
      await previousPage.OnNavigatedToAsync();

      if (previousPage.Model is ICacheableModel cacheableModel2)
      {
        cacheableModel2.IsActive = true;
      }

      var pageType = previousPage.GetType();
      // Reverse lookup from view type to key; it yields null for a type not in PageKeys, and in
      // that case the keys and window size are left unchanged.
      var pageName = Pages.PageKeys.FirstOrDefault(p => p.Value == pageType).Key;

      if (!string.IsNullOrEmpty(pageName))
      {
        if (previousPage.IsSubPage)
        {
          CurrentSubPageKey = pageName;
        }
        else
        {
          CurrentPageKey = pageName;
        }

        // resize window to the current main navigation page
        _windowService.Resize(CurrentPageKey);
      }

      NavigationCompleted?.Invoke(this, pageName);
    }

    /// <summary>
    ///   Navigate to a specific page using the pageKey passed.
    ///   This navigates to the page in a stack-fashion where there is perfect back
    ///   support. NavigateAsync calls will push new pages into a navstack and will
    ///   properly dispose them as well when they are popped.
    /// </summary>
    /// <param name="pageKey"></param>
    /// <param name="parameter">
    ///   Optional parameter to set to the CurrentPageParam property, which can be accessed
    ///   by page view models to understand why they are navigating or to accept data.
    /// </param>
    public async Task NavigateAsync(string pageKey, object parameter = null)
    {
      using (await _navigationSemaphore.UseWaitAsync())
      {
        // Re-navigating to the current key with the same parameter, or to Main from Main, throws
        // instead of pushing a duplicate. The parameter is compared by reference.
        if (CurrentPageKey == pageKey && CurrentPageParam == parameter || (CurrentPageKey == Pages.Main && pageKey == Pages.Main))
        {
          throw new InvalidOperationException("Navigation to the same page.");
        }


        CurrentPageParam = parameter;

        if (!Pages.PageKeys.ContainsKey(pageKey))
        {
          await App.Current.Logger.LogErrorAsync($"{pageKey} page not found in PageKeys!");
          return;
        }

        var pageType = Pages.PageKeys[pageKey];

        // A page of this type that is already in history is reused instead of created, so its
        // cached model keeps its state.
        var existingPage = await UseNavigationStackAsync(() => _navigationStack.FirstOrDefault(x => x.GetType() == pageType));
        var isReusedPage = existingPage != null;

        var view = existingPage ?? (ViewBase)Activator.CreateInstance(pageType);
        view.NavigationParameter = CurrentPageParam;
        
        await view.OnNavigatedToAsync();

        if (view.Model is ICacheableModel cacheableModel)
        {
          if (isReusedPage)
          {
            // A reused cacheable model is given the new parameter; a fresh one gets it through
            // NavigationParameter.
            cacheableModel.Reinit(view.NavigationParameter as IModelInputParameters);
          }

          cacheableModel.IsActive = true;
        }

        if (isReusedPage)
        {
          // Removed here and pushed again below, which moves it to the top of the stack.
          await UseNavigationStackAsync(() => { _navigationStack.Remove(existingPage); return true; });
        }

        if (view.IsSubPage)
        {
          // Subpages can only be shown inside the main page's tab host.
          if (CurrentPageKey != Pages.Main)
          {
            throw new InvalidOperationException("Navigation to a subpage while host is not main!");
          }

          if (_subPageHost == null)
          {
            throw new InvalidOperationException("SubPageHost is not set!");
          }

          SelectTabOnMainWindow(pageKey);
          _subPageHost.Content = view;
          CurrentSubPageKey = pageKey;
        }
        else
        {
          _pageHost.Content = view;
          CurrentPageKey = pageKey;
          // Leaving the main page drops the remembered tab, so InitializeSubPageHost does not
          // restore a stale subpage.
          CurrentSubPageKey = null; // reset key of subpage when navigating back to one of the main navigation pages
        }

        //clean up page
        var previousPage = await UseNavigationStackAsync(() => _navigationStack.Count > 1 ? _navigationStack.Peek() : null);
        if (previousPage != null)
        {
          if (previousPage.Model is ICacheableModel cacheableModel2)
          {
            cacheableModel2.IsActive = false;
          }

          // don't need to dispose of the main page or a subpage when navigating to a regular page
          if (!view.IsSubPage)
          {
            ErrorHandlerUtils.HandleExceptions(() => previousPage.Model?.Dispose(), "Dispose of previous page model threw an exception");

            ErrorHandlerUtils.HandleExceptions(() => (previousPage as IDisposable)?.Dispose(), "Dispose of previous page view threw an exception");
          }
        }

        await UseNavigationStackAsync(() => { _navigationStack.Push(view); return true; });

        // resize window only when a regular page is shown
        if (!view.IsSubPage)
        {
          // Subpages live inside the main window, which keeps its current size.
          _windowService.Resize(pageKey);
        }

        NavigationCompleted?.Invoke(this, pageKey);
      }
    }

    /// <summary>
    ///   Navigates to the settings page.
    /// </summary>
    /// <param name="isKeyboardShortcut">
    ///   Whether the settings page is opened from a tray menu item
    ///   or from a keyboard shortcut. Needed only for metrics.
    /// </param>
    public async Task OpenSettingsAsync(MetricsSource metricsSource, bool isKeyboardShortcut = false)
    {
      // Already on settings: no navigation and no metric.
      if (CurrentPageKey == Pages.Settings)
      {
        return;
      }
      await NavigateAsync(Pages.Settings);

      // The metric is logged off the UI thread after navigation, so logging does not hold up
      // showing the page.
      await Task.Run(() =>
      {
        var metricsParams = new Dictionary<string, string>()
        {
          { "source", metricsSource.SourceToString() },
          { "iskeyboardshortcut", isKeyboardShortcut.ToMetricsBool() },
        };
        UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Settings, metricsParams, false);
      });
    }

    /// <summary>
    /// Returns null when no page of this key's type is in history; throws KeyNotFoundException for
    /// an unregistered key.
    /// </summary>
    public ICreatableModel GetPageModel(string pageKey)
    {
      var type = Pages.PageKeys[pageKey];
      var existingPage = _navigationStack.FirstOrDefault(x => x.GetType() == type);

      return existingPage?.Model;
    }

    #endregion

    #region Private methods

    private async Task<T> UseNavigationStackAsync<T>(Func<T> action)
    {
      using (await _navigationStackSemaphore.UseWaitAsync())
      {
        return action();
      }
    }

    private void SelectTabOnMainWindow(string pageKey)
    {
      var vm = _mainService.MainModel.MainWindowVm;
      vm.ClearAllSelection();
      vm.SelectedTab = pageKey;
    }
    private Task ClearFilteredAsync(Func<ViewBase, bool> filter = null)
    {
      return Task.Run(() =>
      {
        // No filter means every page is cleared.
        filter ??= _ => true;

        // Using Semaphore as 'DisposeOf...()' involves smth which clashes with delayed property sets (like RecentsViewModel.ProgressBarIsVisible)
        _navigationStackSemaphore.Wait();
        try
        {
          // ToList snapshots the matches so pages can be removed from the stack while looping.
          foreach (var view in _navigationStack.Where(filter).ToList())
          {
            ErrorHandlerUtils.HandleExceptions(() => view.Model?.Dispose(), "Dispose of page model in ClearAsync threw an exception");
            ErrorHandlerUtils.HandleExceptions(() => (view as IDisposable)?.Dispose(), "Dispose of page view in ClearAsync threw an exception");

            _navigationStack.Remove(view);
          }
        }
        finally
        {
          _navigationStackSemaphore.Release();
        }
      });
    }

    public Task ClearAsync() => ClearFilteredAsync();

    /// <summary>
    /// The lookup throws for an unknown key when the task runs, so the fault ends up in the
    /// returned task.
    /// </summary>
    public Task ClearAsync(string pageKey) => ClearFilteredAsync(view => view.GetType() == Pages.PageKeys[pageKey]);

    public Task ClearCacheablesAsync() => ClearFilteredAsync(view => view.Model is ICacheableModel);

    #endregion
  }
}
