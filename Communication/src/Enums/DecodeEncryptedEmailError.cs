namespace Communication.Enums
{
    /// <summary>
    /// Describes possible errors that can occur while decode an encrypted email
    /// </summary>
    public enum DecodeEncryptedEmailError
    {
        /// <summary>
        /// No Error
        /// </summary>
        None,

        /// <summary>
        /// A File used to create an encrypted email was not found
        /// </summary>
        FileNotFound,

        /// <summary>
        /// Unable to get the File request for this encrypted email
        /// </summary>
        FileRequestNotFound,

        /// <summary>
        /// The link to the Encrypted Email has been disabled so it can no longer be accessed or decrypted
        /// </summary>
        LinkRevoked,

       /// <summary>
       /// The link to the Encrypted Email can no longer be accessed because your email address no longer has permission to access the link
       /// </summary>
        LinkEmailNotAllowed,

       /// <summary>
       /// Something unexpected happened.
       /// </summary>
        UnexpectedError,
    }
}
