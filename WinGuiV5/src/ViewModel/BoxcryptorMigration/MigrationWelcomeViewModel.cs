/*
 * Drives the welcome step of migration. Its import command asks the host to switch to the folder
 * picker, and its close command cancels the whole dialog through the same host.
 */
using System.Windows.Input;
using WinGuiV5.Model.Commands;

namespace WinGuiV5.ViewModel.BoxcryptorMigration
{
    internal class MigrationWelcomeViewModel : ClosableViewModel
    {
        public ICommand ImportCommand { get; }

        public MigrationWelcomeViewModel(IMigrationHost host)
        {
            ImportCommand = new DelegateCommand(_ => host.ShowImport());
            CloseCommand = new DelegateCommand(_ => host.Cancel());
        }
    }

    internal class MigrationWelcomeViewModelDesignTime : MigrationWelcomeViewModel
    {
        public MigrationWelcomeViewModelDesignTime() : base(null) { }
    }
}
