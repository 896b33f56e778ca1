/*
 * Holds internal string constants, each with a value equal to its own name.
 */
namespace WinGuiV5.Utilities
{
    internal static class ErrorMessages
    {
        public const string LowLevelDomainUserAlreadyMember = "LowLevelDomainUserAlreadyMember";

        public const string LowLevelSubscribeAlreadyBusinessMember = "LowLevelSubscribeAlreadyBusinessMember";

        public const string LFSFileOpenError = "LFSFileOpenError";
    }
}
