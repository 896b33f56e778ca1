/*
 * Callbacks a migration flow uses to cancel or show import.
 */
namespace WinGuiV5.ViewModel.BoxcryptorMigration
{
    public interface IMigrationHost
    {
        void Cancel();
        void ShowImport();
    }
}
