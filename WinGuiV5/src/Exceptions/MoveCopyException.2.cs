/*
 * Exception for failed move or copy operations that adds ShouldCloseFlow, which defaults to true,
 * to the GuiException details.
 */
using System.Runtime.CompilerServices;

namespace WinGuiV5.Exceptions
{
    public class MoveCopyException : GuiException
    {
        public bool ShouldCloseFlow { get; }
        public MoveCopyException(string errorTitle, string errorMessage = "", bool shouldCloseFlow = true, bool showContactSupport = false, string developerComment = "",
            [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0)
            : base(errorTitle, errorMessage, showContactSupport, developerComment, file:file, member: member, line:line)
        {
            ShouldCloseFlow = shouldCloseFlow;
        }
    }
}
