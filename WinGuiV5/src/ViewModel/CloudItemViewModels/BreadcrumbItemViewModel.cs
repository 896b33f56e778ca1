/*
 * Builds one clickable segment of a cloud browser breadcrumb path. A tresor segment opens a tresor
 * location, and a container segment shows a container location. A private placeholder showing
 * "..." cannot navigate. A tresor root segment (empty relative path) takes its name from the
 * cached tresor and follows renames through Core.Master.TresorStateEvent until Cleanup detaches
 * the handler.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model.Commands;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.PathUtilities;

namespace WinGuiV5.ViewModel.CloudItemViewModels
{
    public class BreadcrumbItemViewModel : ViewModelBase
    {
        private readonly string _containerId;
        private readonly TresorId _tresorId;
        private readonly string _relPath;
        private readonly bool _isTrash;
        private string _name;

        public bool IsNavigable { get; }

        public string Name
        {
            get => _name;
            private set
            {
                // Ordinal comparison means a case-only rename, such as "docs" to "Docs", still
                // updates and notifies.
                if (string.Equals(_name, value, StringComparison.Ordinal))
                    return;
                _name = value;
                // AccessibilityName returns Name, so both bindings must be told.
                NotifyPropertyChanged(nameof(AccessibilityName));
                NotifyPropertyChanged(nameof(Name));
            }
        }

        public ICommand NavigateCommand { get; }

        public override string AccessibilityName => Name;

        /// <summary>
        /// Constructor for an ellipsis placeholder, use CreateTooLongPlaceholder() method instead which uses this constructor
        /// </summary>
        private BreadcrumbItemViewModel()
        {
            // NavigateCommand is never assigned here, so the placeholder's command stays null.
            IsNavigable = false;
            Name = "...";
        }

        public BreadcrumbItemViewModel(TresorId tresorId, string relPath, bool isTrash)
        {
            _containerId = null;
            _tresorId = tresorId;
            _relPath = relPath;
            _isTrash = isTrash;
            IsNavigable = true;
            // A null or empty relPath marks the tresor root, which shows the cached tresor name;
            // any other path shows its last segment.
            Name = string.IsNullOrEmpty(relPath) ? SimpleIoc.Default.GetInstance<ICoreService>().Cache.Tresors[tresorId].Proto.Name : relPath.GetFileName();
            if (string.IsNullOrEmpty(relPath))
            {
                Core.Master.TresorStateEvent += HandleTresorRename;
            }
            NavigateCommand = new AsyncDelegateCommand(NavigateAsync);
        }

        public BreadcrumbItemViewModel(string containerId, string relPath, bool isTrash)
        {
            _containerId = containerId;
            _tresorId = default;
            _relPath = relPath;
            _isTrash = isTrash;
            IsNavigable = true;
            Name = relPath.GetFileName();
            NavigateCommand = new AsyncDelegateCommand(NavigateAsync);
        }

        private void HandleTresorRename(CoreBase core, ProtoWrapper<TresorState> arg)
        {
            // The event fires for every tresor, so only states for this segment's tresor rename
            // it.
            if (arg.TresorId == _tresorId)
            {
                Name = arg.Proto.Name;
            }
        }

        private async Task NavigateAsync(object arg)
        {
            var cloudBrowserService = SimpleIoc.Default.GetInstance<ICloudBrowserService>();
            // A null or empty container id selects the tresor browser, which also gets the trash
            // flag; the container browser is opened without it.
            if (string.IsNullOrEmpty(_containerId))
            {
                await cloudBrowserService.OpenCloudBrowserAsync(_tresorId, _relPath, _isTrash);
            }
            else
            {
                await cloudBrowserService.ShowCloudBrowserAsync(_containerId, _relPath);
            }
        }

        public override void Cleanup()
        {
            // Root segments must be detached here, otherwise Core.Master keeps a reference to this
            // item and keeps invoking it; removing a handler that was never attached does nothing.
            Core.Master.TresorStateEvent -= HandleTresorRename;
            base.Cleanup();
        }

        public static BreadcrumbItemViewModel CreateTooLongPlaceholder()
        {
            return new BreadcrumbItemViewModel();
        }
    }
}
