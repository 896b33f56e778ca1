namespace Zenlavo.AsyncCore.ManagedWrapper.Native
{
    /// <summary>
    /// Represents errors that occur during use of native methods.
    /// </summary>
    public sealed class NativeCoreInitFailedException : NativeCoreException
    {
        /// <summary>
        /// The value returned by zenlavo_init, which is never Success.
        /// </summary>
        public InitResult Result { get; }

        internal NativeCoreInitFailedException(InitResult result)
            : base($"zenlavo_init() returned with {result}", null)
        {
            Result = result;
        }
    }
}
