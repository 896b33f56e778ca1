/*
 * Creatable model that gets a new VerificationViewModel from the default SimpleIoc container when
 * constructed and returns it as an object from GetViewModel.
 */
using GalaSoft.MvvmLight.Ioc;
using System;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Model
{
    public class VerificationModel : ICreatableModel, IDisposable
    {
        public VerificationViewModel VerificationViewModel { get; private set; }
        public bool IsInitialized { get; set; }

        public VerificationModel()
        {
            VerificationViewModel = SimpleIoc.Default.GetNewInstance<VerificationViewModel>();
        }

        public void Dispose()
        {
            // After Dispose, GetViewModel returns null.
            VerificationViewModel = null;
        }

        public object GetViewModel()
        {
            return VerificationViewModel;
        }

        /// <summary>
        /// Ignores its parameters and leaves IsInitialized unchanged.
        /// </summary>
        public void Initialize(IModelInputParameters parameters) { }
    }
}
