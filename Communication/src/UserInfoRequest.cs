namespace Communication
{
    /// <summary>
    /// Encapsulates information about a specific user
    /// </summary>
    public class UserInfoRequest : MessageRequestBase
    {
        /// <summary>
        /// A request type with no members beyond MessageRequestBase.
        /// </summary>
        public UserInfoRequest()
        {
        }
    }
}
