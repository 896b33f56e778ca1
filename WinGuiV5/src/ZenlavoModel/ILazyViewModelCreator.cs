/*
 * Declares a single async factory method whose task yields a VMBase.
 */
using System.Threading.Tasks;
using WinGuiV5.ViewModel;

namespace WinGuiV5.ZenlavoModel
{
    public interface ILazyViewModelCreator
    {
        Task<VMBase> GetLazyViewModel();
    }
}
