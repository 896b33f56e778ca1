namespace Communication
{
    /// <summary>
    /// Encapsulates information about the version info on the sever compared to the client
    /// </summary>
    public class VersionInfoRequest : MessageRequestBase
    {
        /// <summary>
        /// A request type with no members beyond MessageRequestBase.
        /// </summary>
        public VersionInfoRequest()
        {
        }
    }
}
