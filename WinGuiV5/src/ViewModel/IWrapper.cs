/*
 * Exposes the ViewModelBase an object wraps through read-only Item.
 */
using System.Runtime.CompilerServices;
using WinGuiV5.ViewModel;

namespace WinGuiV5.ViewModel
{
    public interface IWrapper
    {
        ViewModelBase Item { get; }
    }
}
