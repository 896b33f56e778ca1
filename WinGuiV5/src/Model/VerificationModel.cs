/*
 * Creatable model that asks the default IoC container for a new verification view model at
 * construction and returns it as its view model.
 */
using System;
using GalaSoft.MvvmLight.Ioc;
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
            VerificationViewModel = IocExtensions.GetNewInstance<VerificationViewModel>(SimpleIoc.Default);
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
        public void Initialize(IModelInputParameters parameters)
        {
        }
    }
}
