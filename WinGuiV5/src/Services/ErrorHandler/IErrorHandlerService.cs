namespace WinGuiV5.Services.ErrorHandler
{
    using WinGuiV5.Model.ErrorHandlers;

    /// <summary>
    /// Handles possible errors.
    /// </summary>
    public interface IErrorHandlerService
    {
        /// <summary>
        /// Gets the common error handler.
        /// </summary>
        /// <returns>Error handler.</returns>
        IErrorHandler GetCommonErrorHandler();

        /// <summary>
        /// Gets the logging error handler.
        /// Logs errors only.
        /// </summary>
        /// <returns>Error handler.</returns>
        IErrorHandler GetLoggingErrorHandler();

        /// <summary>
        /// Gets the CoreException type error handler.
        /// </summary>
        /// <returns>Error handler.</returns>
        IErrorHandler GetCoreExceptionOnlyErrorHandler();
    }
}
