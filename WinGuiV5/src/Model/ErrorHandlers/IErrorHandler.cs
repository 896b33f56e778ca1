/*
 * Declares a single callback that hands an exception to a handler.
 */
using System;

namespace WinGuiV5.Model.ErrorHandlers
{
    public interface IErrorHandler
    {
        void HandleError(Exception ex);
    }
}
