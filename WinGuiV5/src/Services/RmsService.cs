/*
 * Relays DRM state changes from an owned RmsModel to subscribers, and starts removing protection
 * from a tresor or folder through a dialog. The constructor creates the model and subscribes to
 * its RmsStateChanged event, and each change is raised again as StateChanged with the service as
 * sender. RemoveProtectionAsync first checks that DRM initialized and then that the main window
 * reports no network error. At the first failed check it shows an error message and stops;
 * otherwise it opens the remover dialog. Dispose detaches the handler and then disposes the model.
 */
using System;
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.DRM;
using WinGuiV5.Model;
using WinGuiV5.Properties;
using WinGuiV5.ViewModel;
using WinGuiV5.View;
using WinGuiV5.Windows;
using WinGuiV5.Utilities;
using System.Threading.Tasks;
using System.Windows.Controls;
using ErrorCode = Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode;


namespace WinGuiV5.Services
{
  public class RmsService : IRmsService, IDisposable
  {
    #region Fields
    private readonly IUserSpecificObjectsService _userService;
    private readonly IMainService _mainService;
    private readonly IDialogService _dialogService;
    #endregion
    public RmsModel RmsModel { get; }
    public event EventHandler<RmsStateViewModel> StateChanged;

    public RmsService(IUserSpecificObjectsService userSpecificObjectsService, IMainService mainService, IDialogService dialogService)
    {
      _userService = userSpecificObjectsService;
      _mainService = mainService;
      _dialogService = dialogService;

      RmsModel = new RmsModel();
      // This subscription is what makes StateChanged fire, and it lasts until Dispose removes it.
      RmsModel.RmsStateChanged += RmsModel_RmsStateChanged;
    }

    public async Task RemoveProtectionAsync(TresorId tresorId, string possibleFolderInternalRelPath)
    {      
      if (!RmsModel.IsDrmInitializedSuccessfully)
      {
        await _dialogService.ShowMessageAsync(
          message: Resources.RemoveDrm_NotInstalled,
          title: null,
          okButtonText: Resources.MessageBox_OK,
          cancelButtonText: null,
          okButtonErrorCode: default(ErrorCode),
          showCopy: false,
          noWatermark: false,
          okButtonLabel: null,
          cancelButtonLabel: null,
          iconType: MessageBoxIconTypes.Error,
          minWidth: null,
          customWidth: null);
        return;
      }

      // Reads MainModel through the main service, so MainService.Initialize must have run before
      // this call or this access throws.
      if (_mainService.MainModel.MainWindowVm.NetworkError)
      {
        await _dialogService.ShowMessageAsync(
          message: Resources.DrmRemover_NoNet,
          title: null,
          okButtonText: Resources.MessageBox_OK,
          cancelButtonText: null,
          okButtonErrorCode: default(ErrorCode),
          showCopy: false,
          noWatermark: false,
          okButtonLabel: null,
          cancelButtonLabel: null,
          iconType: MessageBoxIconTypes.Error,
          minWidth: null,
          customWidth: null);
        return;
      }

      // Only building the parameters and showing the dialog are guarded here, and a failure in
      // them becomes an error message instead of escaping the method.
      try
      {
        var dialogParam = new DrmRemoverModelInputParameters
                          {
                            TresId                = tresorId,
                            SelectedFolderRelPath = possibleFolderInternalRelPath
                          };

        // GetNewInstance gives a fresh view model on every call, so one removal's state is not
        // carried into the next.
        var vm = SimpleIoc.Default.GetNewInstance<DrmRemoverViewModel>();
        await _dialogService.ShowDialogAsync(vm, new DialogParameters(), dialogParam);
      }
      catch (Exception ex)
      {
        // The exception text is put into the failure template, and copying is enabled only in this
        // message so the error can be passed on.
        await _dialogService.ShowMessageAsync(
          message: Smart.Format(Resources.DrmRemover_FailedToStart, ex.Message),
          title: null,
          okButtonText: Resources.MessageBox_OK,
          cancelButtonText: null,
          okButtonErrorCode: default(ErrorCode),
          showCopy: true,
          noWatermark: false,
          okButtonLabel: null,
          cancelButtonLabel: null,
          iconType: MessageBoxIconTypes.Error,
          minWidth: null,
          customWidth: null);
      }
    }

    public void Dispose()
    {
      // Detaching first means the model's events can no longer reach subscribers once it is
      // disposed.
      RmsModel.RmsStateChanged -= RmsModel_RmsStateChanged;
      RmsModel.Dispose();
    }

    private void RmsModel_RmsStateChanged(RmsStateViewModel vm)
    {
      StateChanged?.Invoke(this, vm);
    }
  }
}
