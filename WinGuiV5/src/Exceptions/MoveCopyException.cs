/*
 * A GuiException for move and copy failures, always shown with the error icon, which adds
 * ShouldCloseFlow (true unless the thrower passes false) and otherwise forwards every argument,
 * including the call site, to the base.
 */
using System.Runtime.CompilerServices;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Exceptions
{
    public class MoveCopyException : GuiException
    {
        public bool ShouldCloseFlow { get; }

        public MoveCopyException(
            string errorTitle,
            string errorMessage = "",
            bool shouldCloseFlow = true,
            bool showContactSupport = false,
            string developerComment = "",
            [CallerFilePath] string file = "",
            [CallerMemberName] string member = "",
            [CallerLineNumber] int line = 0)
            : base(errorTitle, errorMessage, showContactSupport, developerComment, MessageBoxIconTypes.Error, file, member, line)
        {
            ShouldCloseFlow = shouldCloseFlow;
        }
    }
}
