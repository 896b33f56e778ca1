/*
 * Carries user-facing error details (title, message, icon and whether to offer contacting support)
 * plus a developer note and the location where it was constructed. A handler can use it to build a
 * message box and to log the source position.
 */
using System;
using System.Runtime.CompilerServices;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Exceptions
{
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
        /// Callers normally pass only the title and a few details; leaving out the last three
        /// parameters lets the compiler fill in the caller's file path, member name and line.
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

        public override string ToString()
        {
            // The base constructor gets no message, so ToString is where the title, message and
            // comment appear; the caller location is not included.
            return "GUI exception. Title: " + ErrorTitle + "; Message: " + ErrorMessage + "; DeveloperComment: " + DeveloperComment;
        }
    }
}
