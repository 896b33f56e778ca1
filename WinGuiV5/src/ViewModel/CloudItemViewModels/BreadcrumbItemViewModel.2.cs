/*
 * Shows one segment of a cloud browser path and, when clicked, reopens the browser at that
 * segment's tresor, path and trash view. A placeholder variant stands in for segments left out of
 * an overlong path and cannot navigate.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Zenlavo.AsyncCore.ManagedWrapper;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Model.Commands;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.PathUtilities;

namespace WinGuiV5.ViewModel.CloudItemViewModels
{
    public class BreadcrumbItemViewModel : ViewModelBase
    {
        private readonly TresorId? _tresorId;
        private readonly string _relPath;
        private readonly bool _isTrash;
        public bool IsNavigable { get; }
        public string Name { get; }
        public ICommand NavigateCommand { get; }

        /// <summary>
        /// Placeholder only: NavigateCommand stays null and the tresor fields keep their defaults,
        /// so IsNavigable being false is what keeps this segment inert.
        /// </summary>
        private BreadcrumbItemViewModel()
        {
            IsNavigable = false;
            Name = "...";
        }

        public BreadcrumbItemViewModel(TresorId? tresorId, string relPath, bool isTrash)
        {
            _tresorId = tresorId;
            _relPath = relPath;
            _isTrash = isTrash;
            IsNavigable = true;
            // An empty relPath marks the tresor root, so the label is the cached tresor's name;
            // otherwise it is the last segment of the path.
            Name = string.IsNullOrEmpty(relPath)
                ? SimpleIoc.Default.GetInstance<ICoreService>().Cache.Tresors[tresorId].Proto.Name
                : RelPathUtils.GetFileName(relPath);
            NavigateCommand = new AsyncDelegateCommand(NavigateAsync);
        }

        private async Task NavigateAsync(object arg)
        {
            await SimpleIoc.Default.GetInstance<ICloudBrowserService>().OpenCloudBrowserAsync(
                _tresorId,
                null,
                _relPath,
                _isTrash,
                "",
                false,
                false,
                null,
                MetricsSource.Unknown
            );
        }

        public static BreadcrumbItemViewModel CreateTooLongPlaceholder()
        {
            return new BreadcrumbItemViewModel();
        }
    }
}
