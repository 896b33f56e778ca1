/*
 * Defines an exception that carries what is needed to show an error to the user: a title, a
 * message, an icon and whether to offer contact with support. It also holds a developer note and
 * the call site, which the compiler fills in through the caller-info attributes. The base
 * Exception is built without a message, so the text meant for display lives only in ErrorTitle and
 * ErrorMessage.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using WinGuiV5.Properties;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Exceptions
{
    /// <summary>
    /// <para>Thrown when a show-stopping, user-oriented event occoured which can be displayed <br/></para>
    /// <para>in a user-friendly way, in a <br/></para>
    /// <para>MessageBox. E.g. there's no incoming or outgoing internet connection.</para>
    /// </summary>
    public class GuiException : Exception
    {
        public string ErrorTitle { get; }
        public string ErrorMessage { get; }
        public bool ShowContactSupport { get; }
        public string DeveloperComment { get; }
        public MessageBoxIconTypes Icon { get; }
        public string File { get; }
        public string Member { get; }
        public int Line { get; }

        /// <summary>
        /// Callers pass only the leading arguments and let file, member and line default, so the
        /// compiler supplies the throwing file path, member name and line number.
        /// </summary>
        public GuiException(
            string errorTitle,
            string errorMessage = "",
            bool showContactSupport = false,
            string developerComment = "",
            MessageBoxIconTypes icon = MessageBoxIconTypes.Error,
            [CallerFilePath] string file = "",
            [CallerMemberName] string member = "",
            [CallerLineNumber] int line = 0)
        {
            ErrorTitle = errorTitle;
            ErrorMessage = errorMessage;
            ShowContactSupport = showContactSupport;
            DeveloperComment = developerComment;
            Icon = icon;
            File = file;
            Member = member;
            Line = line;
        }

        /// <summary>
        /// Reports the title, message and developer comment only; the icon, the support flag and
        /// the call site are left out of this text.
        /// </summary>
        public override string ToString()
        {
            return $"GUI exception. Title: {ErrorTitle}; Message: {ErrorMessage}; DeveloperComment: {DeveloperComment}";
        }
    }
}
