/*
 * Builds a window and its model for a given model type, sets the model's view model as the
 * window's data context, and shows the pair as a modal dialog through the application's modal
 * host. ModelHolder pairs a window with its model, and CreateModelWindow picks the concrete pair
 * by comparing ModelType against a fixed list of types. The ShowModalDialog methods create a
 * holder or take one, await the dialog, then dispose the model, and they ignore calls that arrive
 * too soon after the previous accepted call. ModelCreatorHelpers hide the tray icon and end the
 * process, optionally starting a new instance first.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using System.Windows;
using System.Windows.Controls;
using Garrimex.Asyncapi.Messages;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.Timed;
using WinGuiV5.Businesslogic;
using WinGuiV5.Windows;
using WinGuiV5.Model;
using WinGuiV5.ViewModel;
using WinGuiV5.Interop;

namespace WinGuiV5.ZenlavoModel
{
  /// <summary>
  /// Tyyppiparametrisoitu mallialiasluokka. Säilyttää yhdessä luodun mallin ja
  /// sen ikkunan.
  /// </summary>
  /// <typeparam name="WindowType">Tyyppinimi sille modaali ikkunalle, jonka malli haluttaisiin luoda.</typeparam>
  /// <typeparam name="ModelType">Tyyppinimi sille mallille, jonka malli haluttaisiin luoda.</typeparam>
  class ModelHolder<WindowType, ModelType>
      where WindowType : UserControl, new()
      where ModelType : ICreatableModel, new()
  {
    /// <summary>
    /// Luotu ikkuna, joka ns. omistaa luodun mallin.
    /// </summary>
    internal WindowType Window { get; set; }

    /// <summary>
    /// Luotu malli.
    /// </summary>
    internal ModelType Model { get; set; }

    /// <summary>
    /// Normi vakioalustus.
    /// </summary>
    /// <param name="wnd">Luotu ikkuna.</param>
    /// <param name="item">Luotu malli.</param>
    public ModelHolder(WindowType wnd, ModelType item)
    {
      this.Window = wnd;
      this.Model = item;
    }

    #region Vertailut
    /// <summary>
    /// Paikallinen vertailija.
    /// </summary>
    public override bool Equals(object obj)
    {
      // A null argument is never equal; the reference check spares the field comparison when both
      // sides are the same object.
      if (obj == null)
        return false;
      if (obj == this)
        return true;
      if (!(obj is ModelHolder<WindowType, ModelType>))
        return false;
      // The cast makes overload resolution pick the typed Equals, so the comparison is done on
      // Window and Model and does not recurse into this method.
      return ((ModelHolder<WindowType, ModelType>)obj).Equals(this);
    }

    /// <summary>
    /// Null-turvallinen vertailija.
    /// </summary>
    protected bool Equals(ModelHolder<WindowType, ModelType> other)
    {
      // The default comparers let Window or Model be null on either side; other itself must not be
      // null, which the Equals(object) path ensures.
      return EqualityComparer<WindowType>.Default.Equals(Window, other.Window) && EqualityComparer<ModelType>.Default.Equals(Model, other.Model);
    }

    /// <summary>
    /// Lähesoittamaton tiiviste.
    /// </summary>
    public override int GetHashCode()
    {
      unchecked
      {
        // unchecked lets the multiplication wrap instead of throwing; for example, a Window hash
        // of 1 and a Model hash of 2 give 1 * 397 ^ 2 = 399.
        return (EqualityComparer<WindowType>.Default.GetHashCode(Window) * 397) ^ EqualityComparer<ModelType>.Default.GetHashCode(Model);
      }
    }
    #endregion

  }

  class ModelCreator<WindowType, ModelType> : IModelCreator<WindowType, ModelType>
        where WindowType : UserControl, new()
        where ModelType : class, ICreatableModel, new()
  {
    /// <summary>
    /// Luo modaalille pop-ikkunalle tietonsa, eli mallin ja pop-ikkunan.
    /// </summary>
    /// <param name="parameters">Mallin data.</param>
    /// <returns>Data, joka varsinaisesti näkyy.</returns>
    public ModelHolder<WindowType, ModelType> CreateModelWindow(IModelInputParameters parameters)
    {
      //two declarations:
      WindowType Window = default(WindowType);
      // Both start as null, and null is what the method returns when ModelType is not in the list
      // below.
      ModelType Model = default(ModelType);

      //Model object
      if (typeof(ModelType) == typeof(RegisterModel))
      {
        // The as cast gives null when the created window is not of type WindowType, so mismatched
        // type arguments also lead to a null result.
        Window = new RegisterWindow() as WindowType;
        Model = new RegisterModel() as ModelType;
      }
      else if (typeof(ModelType) == typeof(LoginModel))
      {
        Window = new LoginWindow() as WindowType;
        Model = new LoginModel() as ModelType;
      }
      else if (typeof(ModelType) == typeof(TwoFactorAuthModel))
      {
        Window = new TwoFactorAuthWindow() as WindowType;
        Model = new TwoFactorAuthModel() as ModelType;
      }
      else if (typeof(ModelType) == typeof(MainModel))
      {
        Window = new MainWindow() as WindowType;
        Model = new MainModel() as ModelType;
      }
      else if (typeof(ModelType) == typeof(UsersModel))
      {
        Window = new UsersWindow() as WindowType;
        Model = new UsersModel() as ModelType;
      }
      else if (typeof(ModelType) == typeof(IntegratedSettingsModel))
      {
        Window = new IntegratedSettingsWindow() as WindowType;
        Model = new IntegratedSettingsModel() as ModelType;
      }
      else if (typeof(ModelType) == typeof(EncryptedLinkModel))
      {
        Window = new EncryptedLinksWindow() as WindowType;
        Model = new EncryptedLinkModel() as ModelType;
      }
      else if (typeof(ModelType) == typeof(RecentsModel))
      {
        Window = new RecentsWindow() as WindowType;
        Model = new RecentsModel() as ModelType;
      }
      else if (typeof(ModelType) == typeof(NewNewTresorModel))
      {
        Window = new NewNewTresorDialog() as WindowType;
        Model = new NewNewTresorModel() as ModelType;
      }
      else if (typeof(ModelType) == typeof(ShareModel))
      {
        Window = new ShareWindow() as WindowType;
        Model = new ShareModel() as ModelType;
      }
      else if (typeof(ModelType) == typeof(ActivityWallModel))
      {
        Window = new ActivityWallWindow() as WindowType;
        Model = new ActivityWallModel() as ModelType;
      }
      else if (typeof(ModelType) == typeof(CloudBrowserModel))
      {
        Window = new CloudBrowser() as WindowType;
        Model = new CloudBrowserModel() as ModelType;
      }
      else if (typeof(ModelType) == typeof(VersionActivityModel))
      {
        // VersionActivityModel shares the window class used for ActivityWallModel; only the model
        // differs.
        Window = new ActivityWallWindow() as WindowType;
        Model = new VersionActivityModel() as ModelType;
      }
      else if (typeof(ModelType) == typeof(MoveCopyModel))
      {
        Window = new MoveCopyWindow() as WindowType;
        Model = new MoveCopyModel() as ModelType;
      }
      else if (typeof(ModelType) == typeof(AdminPolicyModel))
      {
        Window = new AdminPolicyConflictWindow() as WindowType;
        Model = new AdminPolicyModel() as ModelType;
      }
      else if (typeof(ModelType) == typeof(MustSetupTwoFactorModel))
      {
        Window = new MustSetupTwoFactorWindow() as WindowType;
        Model = new MustSetupTwoFactorModel() as ModelType;
      }
      else if (typeof(ModelType) == typeof(SelectiveSyncModel))
      {
        Window = new SelectiveSyncWindow() as WindowType;
        Model = new SelectiveSyncModel() as ModelType;
      }
      else if (typeof(ModelType) == typeof(NpsModel))
      {
        Window = new NpsWindow() as WindowType;
        Model = new NpsModel() as ModelType;
      }
      else if (typeof(ModelType) == typeof(ConfirmAndProgressModel))
      {
        Window = new DeleteConfirmWindow() as WindowType;
        Model = new ConfirmAndProgressModel() as ModelType;
      }
      else if (typeof(ModelType) == typeof(ResolveInvalidNamesModel))
      {
        Window = new ResolveInvalidNamesWindow() as WindowType;
        Model = new ResolveInvalidNamesModel() as ModelType;
      }
      else if (typeof(ModelType) == typeof(AccessLogsModel))
      {
        Window = new AccessLogsWindow() as WindowType;
        Model = new AccessLogsModel() as ModelType;
      }

      // Both objects must exist; otherwise nothing is initialized and the caller gets null.
      if (Window != null && Model != null)
      {
        // The model is initialized with the parameters before its view model is read and bound to
        // the window.
        Model.Initialize(parameters);
        object _inc = Model.GetViewModel();

        Window.DataContext = _inc;

        // Only a modal view model hosted in a dialog control gets the host window and a close
        // callback; other pairs are returned without them.
        if (_inc is IModalViewModel && Window is IDialogUserControl)
        {
          (Window as IDialogUserControl).HostWindow = App.Current.ModalHost;
          (_inc as IModalViewModel).CloseDialog = new Action<ModalDialogResult>(
            x =>
            {
              // The interfaces are tested in this order, so a window implementing more than one
              // gets the first matching Close; only the hybrid and question forms receive the
              // dialog result.
              if (Window is IHybridDialogUserControl)
                (Window as IHybridDialogUserControl).Close(x);
              else if (Window is IQuestionDialogUserControl)
                (Window as IQuestionDialogUserControl).Close(x);
              else if (Window is ISimpleDialogUserControl)
                (Window as ISimpleDialogUserControl).Close();
            }); // end action declaration
        }
        else if (Model is CloudBrowserModel && Window is CloudBrowser)
        {
          CloudBrowserModel CBmodel = Model as CloudBrowserModel;
          CloudBrowser CBview = Window as CloudBrowser;

          // These delegates let the browser view model drive selection and renaming directly on
          // the view.
          CBmodel.CloudBrowserVM.SelectAnIndex = new Action<int, bool>(CBview.SelectNthItem);
          CBmodel.CloudBrowserVM.ActivateRename = new Action<FsEntryViewModel, int>(CBview.ActivateRename);
        }

        // The holder keeps the window and model together so the caller can show the window and
        // later dispose the model.
        return new ModelHolder<WindowType, ModelType>(Window, Model);
      }

      else //fallthrough
        return null;

    }

    /// <summary>
    /// Static fields in a generic class exist once per closed type, so this timestamp throttles
    /// each WindowType and ModelType pair separately; int.MinValue makes the first difference
    /// overflow to a negative value, so the first call is never ignored.
    /// </summary>
    private static int startTime = int.MinValue;
    /// <summary>
    /// Näyttää modaalin dialogin.
    /// </summary>
    /// <param name="args">Dialogin tarvitsemat datat.</param>
    /// <returns>Tehtävä, joka valmistuu dialogin sulkeuduttua.</returns>
    public async System.Threading.Tasks.Task ShowModalDialog(IModelInputParameters args)
    {
      
      // Calls landing 1 to 299 units after the last accepted one return without showing anything;
      // with the last call at 5000, a call at 5200 gives 200 and is ignored, while one at 5300
      // gives 300 and proceeds.
      int i = Time.GetTime() - startTime;
      if (i < 300 && i > 0)
        return;

      // The timestamp moves only when a call is accepted, so ignored calls do not extend the quiet
      // period.
      startTime = Time.GetTime();

      // the normal stuff

      ModelHolder<WindowType, ModelType> _inc = new ModelCreator<WindowType, ModelType>().CreateModelWindow(args);

      // Only windows that implement ISimpleDialogUserControl can be shown this way; the exception
      // comes after the timestamp is updated and before the model is disposed.
      if (!(_inc.Window is ISimpleDialogUserControl))
        throw new Exception("Modal window type is not ISimpleDialogUserControl");

      await App.Current.ModalHost.ShowModalDialogAsync(_inc.Window as ISimpleDialogUserControl);

      // The model is disposed only after the dialog task completes.
      _inc.Model.Dispose();
    }

    private static int startTimeQ = int.MinValue;
    /// <summary>
    /// Näyttää modaalin kysymysdialogin ja palauttaa vastauksen.
    /// </summary>
    /// <param name="args">Dialogin tarvitsemat datat.</param>
    /// <returns>Dialogin tulos.</returns>
    public async System.Threading.Tasks.Task<ModalDialogResult> ShowModalDialogQuestion(IModelInputParameters args)
    {

      // This timestamp is shared with the overload that takes a holder, so the two question
      // methods throttle each other; a throttled call returns Exit without showing a dialog.
      int i = Time.GetTime() - startTimeQ;
      if (i < 300 && i > 0)
        return ModalDialogResult.Exit;

      startTimeQ = Time.GetTime();

      // the normal stuff

      ModelHolder<WindowType, ModelType> _inc = new ModelCreator<WindowType, ModelType>().CreateModelWindow(args);

      if (!(_inc.Window is IQuestionDialogUserControl))
        throw new Exception("Modal window type is not IQuestionDialogUserControl");

      var returnval = await App.Current.ModalHost.ShowModalDialogQuestionAsync(_inc.Window as IQuestionDialogUserControl);

      _inc.Model.Dispose();

      return returnval;
    }

    /// <summary>
    /// Takes a holder the caller has already created, so the window or model can be adjusted before
    /// showing; the model is disposed afterwards, so the holder is finished once this returns.
    /// </summary>
    public async Task<ModalDialogResult> ShowModalDialogQuestion(ModelHolder<WindowType, ModelType> modelHolder)
    {

      int i = Time.GetTime() - startTimeQ;
      if (i < 300 && i > 0)
        return ModalDialogResult.Exit;

      startTimeQ = Time.GetTime();

      // the normal stuff

      if (!(modelHolder.Window is IQuestionDialogUserControl))
        throw new Exception("Modal window type is not IQuestionDialogUserControl");

      var returnval = await App.Current.ModalHost.ShowModalDialogQuestionAsync(modelHolder.Window as IQuestionDialogUserControl);

      modelHolder.Model.Dispose();

      return returnval;
    }
  }

  class ModelCreatorHelpers
  {
    /// <summary>
    /// Surmaa prosessin. Piilottaa ja vapauttaa ensin ilmoitusalueen kuvakkeen.
    /// </summary>
    public static void KillClientNowDeprecated()
    {
      // A failure while hiding or disposing the tray icon is ignored so the process still exits.
      try
      {
        if (App.Current.Global.Systray != null)
        {
          App.Current.Global.Systray.SystrayIcon.IsVisible = false;
          App.Current.Global.Systray.SystrayIcon.Dispose();
        }
      }
      catch { }
      System.Environment.Exit(0);
    }


    /// <summary>
    /// Surmaa prosessin ja käynnistää samalla uuden.
    /// </summary>
    public static void KillAndHardRestartClientNow(string restartParam = null)
    {

      try
      {
        if (App.Current.Global.Systray != null)
        {
          App.Current.Global.Systray.SystrayIcon.IsVisible = false;
          App.Current.Global.Systray.SystrayIcon.Dispose();
        }
      }
      catch { }

      // Without a parameter the new instance is started with the restart switch.
      if (restartParam == null)
        System.Diagnostics.Process.Start(System.Reflection.Assembly.GetExecutingAssembly().Location, "/restart");
      else
      {
        // a little sanity check
        if (restartParam.StartsWith("/"))
          restartParam = restartParam.Substring(1);

        // One leading slash is stripped above and one is added here, so both "/foo" and "foo"
        // start the new instance with "/foo".
        System.Diagnostics.Process.Start(System.Reflection.Assembly.GetExecutingAssembly().Location, "/" + restartParam);
      }
      // The process exits with code 0 right after starting the new one, without waiting for it.
      System.Environment.Exit(0);
    }
  }

  class TestModeller
  {

    readonly ICreatableModel model;
    readonly UserControl window;

    public TestModeller()
    {
      // LoginModel is in the list in CreateModelWindow, so this creates a real login window and
      // model pair.
      ModelHolder<LoginWindow, LoginModel> list = new ModelCreator<LoginWindow, LoginModel>().CreateModelWindow(new EmptyModelInputParameters());

      // A null holder leaves both fields null instead of throwing.
      if (list == null)
      {
        model = null;
        window = null;
        return;
      }

      var wnd = list.Window;
      var mdl = list.Model;

      model = mdl;
      window = wnd;
    }
    
    public void Print()
    {
     
    }
  }

}
