/*
 * View model with no state of its own; disposing it removes the TwoFactorAuthModel instance from
 * the default SimpleIoc container.
 */
using System;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Model;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    internal class TwoFactorAuthViewModelPlaceHolder : ViewModelBase, IDisposable
    {
        #region Disposable

        public void Dispose()
        {
            SimpleIoc.Default.ClearInstance<TwoFactorAuthModel>();
        }

        #endregion
    }
}
