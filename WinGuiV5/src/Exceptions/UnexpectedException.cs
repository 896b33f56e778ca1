/*
 * A GuiException whose title is the UnknownError resource string, with an empty message, no
 * support offer, no developer comment and the error icon; only the captured call site differs
 * between instances.
 */
using System.Runtime.CompilerServices;
using WinGuiV5.Properties;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Exceptions
{
    public class UnexpectedException : GuiException
    {
        public UnexpectedException(
            [CallerFilePath] string file = "",
            [CallerMemberName] string member = "",
            [CallerLineNumber] int line = 0) : base(
                Resources.UnknownError,
                "",
                false,
                "",
                MessageBoxIconTypes.Error,
                file,
                member,
                line)
        {
        }
    }
}
