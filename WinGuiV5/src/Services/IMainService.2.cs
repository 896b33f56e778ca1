/*
 * Declares an Initialize step that takes a MainModel, and a property of that type.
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
