/*
 * Holds the MainModel handed to Initialize so other services can read it.
 */
using WinGuiV5.Model;

namespace WinGuiV5.Services
{
  public class MainService : IMainService
  {
    public MainModel MainModel { get; private set; }

    public void Initialize(MainModel mainModel)
    {
      MainModel = mainModel;
    }
  }
}
