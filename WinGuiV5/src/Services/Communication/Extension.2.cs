/*
 * Gives a MessageResponse a failure default: unsuccessful, with a generic retry message and title,
 * until a handler sets the real outcome.
 */
using WinGuiV5.Enums;
using WinGuiV5.Services.Share;
using WinGuiV5.ShellCommunicator;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.Share;

namespace WinGuiV5.Services.Communication
{
    public static class Extension
    {
        public static void Init(this MessageResponse @this)
        {
            @this.Success = false;

            @this.ErrorMessage = "Something went wrong, please try again later";
            @this.ErrorTitle = "Error";
        }
    }
}
