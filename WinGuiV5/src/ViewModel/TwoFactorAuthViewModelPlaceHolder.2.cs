/*
 * Placeholder view model; disposing it clears the TwoFactorAuthModel instance registered in the
 * SimpleIoc default container.
 */
using System;
using WinGuiV5.Model;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    class TwoFactorAuthViewModelPlaceHolder : ViewModelBase, IDisposable
    {
        public void Dispose()
        {
            GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.ClearInstance<TwoFactorAuthModel>();
        }
    }
}
