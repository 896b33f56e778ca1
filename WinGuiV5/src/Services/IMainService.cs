/*
 * Declares a service that holds the concrete MainModel, set through Initialize and read back
 * through MainModel.
 */
using WinGuiV5.Model;

namespace WinGuiV5.Services
{
    public interface IMainService
    {
        MainModel MainModel { get; }
        void Initialize(MainModel mainModel);
    }
}
