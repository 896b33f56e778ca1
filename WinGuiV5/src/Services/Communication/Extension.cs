/*
 * Puts a MessageResponse into a default failed state with a generic retry message and an "Error"
 * title.
 */
using Communication;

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
