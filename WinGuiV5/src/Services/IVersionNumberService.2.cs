/*
 * Declares access to the application version as a VersionNumber and as its four uint parts Major,
 * Minor, Build and Core. It also offers a string form, int comparisons against one or two version
 * strings, and conversion of any VersionNumber to a string.
 */
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.Services
{
    public interface IVersionNumberService
    {
        VersionNumber VersionNumber { get; }

        uint Major { get; }

        uint Minor { get; }

        uint Build { get; }

        uint Core { get; }

        VersionNumber GetVersionNumber();

        string GetVersionNumberString();

        int CompareTo(string otherVersionNumber);

        int CompareTwoVersions(string version1, string version2);

        string VersionNumberToString(VersionNumber version);
    }
}
