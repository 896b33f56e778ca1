using System;
using WinGuiV5.Model;

namespace WinGuiV5.ZenlavoModel
{
    /// <summary>
    /// A model that ModelCreator, ViewBase and the navigation create for a window or page:
    /// initialised once with its input parameters, then asked for its view model.
    /// </summary>
    public interface ICreatableModel : IDisposable
    {
        bool IsInitialized { get; set; }

        void Initialize(IModelInputParameters parameters);

        object GetViewModel();
    }
}
