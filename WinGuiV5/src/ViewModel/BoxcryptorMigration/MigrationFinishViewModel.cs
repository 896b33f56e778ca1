/*
 * Backs the last step of the migration dialog. Its one command closes the dialog first and then
 * opens a knowledge-base web page tagged with the app as the source. The design-time subclass only
 * calls the parameterless constructor.
 */
using System.Windows.Input;
using WinGuiV5.Model.Commands;
using WinGuiV5.Services;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel.BoxcryptorMigration
{
    internal class MigrationFinishViewModel : DialogViewModel
    {
        public ICommand LearnMoreCommand { get; }

        public MigrationFinishViewModel()
        {
            LearnMoreCommand = new DelegateCommand(_ =>
            {
                CloseDialog();
                CommonUtils.NavigateToWebsite("https://vendor.example/r/boxcryptor-migration-knowledgebase", UTMsource.App);
            });
        }
    }

    internal class MigrationFinishViewModelDesignTime : MigrationFinishViewModel
    {
        public MigrationFinishViewModelDesignTime() : base() { }
    }
}
