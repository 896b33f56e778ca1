/*
 * Hosts the migration dialog and swaps CurrentViewModel between the welcome and picker view
 * models, both taken from the SimpleIoc container. The constructor clears the cached instances and
 * registers itself as IMigrationHost, so child view models resolved afterwards get this host.
 * Dispose clears the same registrations again, and does so only once.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel.BoxcryptorMigration
{
    public class MigrationViewModel : DialogViewModel, IMigrationHost
    {
        private ViewModelBase _currentViewModel;
        public ViewModelBase CurrentViewModel
        {
            get => _currentViewModel;
            private set => this.SetField(ref _currentViewModel, value);
        }

        public MigrationViewModel()
        {
            // Clearing first makes sure the welcome and picker instances are built fresh rather
            // than reused with an earlier host.
            ClearInstances();
            SimpleIoc.Default.Register<IMigrationHost>(() => this);
            IsCloseVisible = false;
            ShowWelcome();
        }

        private bool _isDisposing = false;

        private static void ClearInstances()
        {
            SimpleIoc.Default.Unregister<IMigrationHost>();
            SimpleIoc.Default.ClearInstance<MigrationWelcomeViewModel>();
            SimpleIoc.Default.ClearInstance<MigrationPickerViewModel>();
        }

        public void Cancel()
        {
            CloseDialog();
        }

        public void ShowImport()
        {
            CurrentViewModel = SimpleIoc.Default.GetInstance<MigrationPickerViewModel>();
        }

        public void ShowWelcome()
        {
            CurrentViewModel = SimpleIoc.Default.GetInstance<MigrationWelcomeViewModel>();
        }

        public override void Dispose()
        {
            base.Dispose();
            // The flag lets the container cleanup run only once even if Dispose is called again,
            // while base.Dispose still runs on every call.
            if (_isDisposing)
            {
                return;
            }
            _isDisposing = true;
            ClearInstances();
            SimpleIoc.Default.ClearInstance<MigrationViewModel>();
        }
    }

    public class MigrationViewModelDesignTime : MigrationViewModel
    {
        public MigrationViewModelDesignTime() : base() { }
    }
}
