/*
 * Declares one callback that receives an exception so it can be handled.
 */
using System;

namespace WinGuiV5.Model.ErrorHandlers
{
    public interface IErrorHandler
    {
        void HandleError(Exception ex);
    }
}
