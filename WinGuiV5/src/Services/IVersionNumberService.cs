namespace WinGuiV5.Services
{
    using System;
    using Zenlavo.AsyncApi.Messages;

    /// <summary>
    /// Service to access and modify local, cloud version numbers.
    /// </summary>
    public interface IVersionNumberService
    {
        /// <summary>
        /// Gets the version number of the application.
        /// </summary>
        VersionNumber VersionNumber { get; }

        /// <summary>
        /// Gets the Major version.
        /// </summary>
        uint Major { get; }

        /// <summary>
        /// Gets the Minor version.
        /// </summary>
        uint Minor { get; }

        /// <summary>
        /// Gets the Build version.
        /// </summary>
        uint Build { get; }

        /// <summary>
        /// Gets the Core version.
        /// </summary>
        uint Core { get; }

        /// <summary>
        /// Returns the version number of the app - cached.
        /// </summary>
        /// <returns>The version number of the app.</returns>
        VersionNumber GetVersionNumber();

        /// <summary>
        /// Gets the version number as a string.
        /// </summary>
        /// <returns>Returns the <see cref="GetVersionNumber()"/> as a string.</returns>
        string GetVersionNumberString();

        /// <summary>
        /// Compares given version number with the stored version numbner e.g. used for RootTresor check, NotesTresor check.
        /// </summary>
        /// <param name="otherVersionNumber">String with format winMajor.winMinor.winBuild.winCore.</param>
        int CompareTo(string otherVersionNumber);

        /// <summary>
        /// Converts two versions to VersionNumber format, then compares them.
        /// </summary>
        /// <param name="version1">First version.</param>
        /// <param name="version2">Second version.</param>
        /// <returns>The difference between the two versions.</returns>
        int CompareTwoVersions(string version1, string version2);

        /// <summary>
        /// Returns the version number as a string in the format of 'major.minor.build.core'.
        /// </summary>
        /// <param name="version">The <see cref="VersionNumber"/>.</param>
        /// <returns>X.X.X.XXXX version number.</returns>
        string VersionNumberToString(VersionNumber version);
    }
}
