/*
 * Reads the running assembly's version once, at construction, and exposes it as a VersionNumber,
 * as its four parts, as a dotted string, and through comparisons against other dotted version
 * strings.
 */
using System;
using System.Reflection;
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.Services
{
    public class VersionNumberService : IVersionNumberService
    {
        public VersionNumber VersionNumber { get; }
        public uint Major { get { return VersionNumber.MajorNumber; } }
        public uint Minor { get { return VersionNumber.MinorNumber; } }
        public uint Build { get { return VersionNumber.BuildNumber; } }
        public uint Core { get { return VersionNumber.CoreNumber; } }

        public VersionNumberService()
        {
            Version assemblyVersion = Assembly.GetExecutingAssembly().GetName().Version;
            VersionNumber = new VersionNumber
            {
                MajorNumber = (uint)assemblyVersion.Major,
                MinorNumber = (uint)assemblyVersion.Minor,
                BuildNumber = (uint)assemblyVersion.Build,
                CoreNumber = (uint)assemblyVersion.Revision
            };
        }

        public VersionNumber GetVersionNumber()
        {
            return VersionNumber;
        }

        public string GetVersionNumberString()
        {
            return VersionNumberToString(VersionNumber);
        }

        /// <summary>
        /// Negative when this application's version is lower than the given string, zero when they
        /// are equal, and positive when it is higher.
        /// </summary>
        public int CompareTo(string otherVersionNumber)
        {
            var versionNumber1 = GetVersionNumberString();
            var versionNumber2 = otherVersionNumber;
            return CompareTwoVersions(versionNumber1, versionNumber2);
        }

        public int CompareTwoVersions(string version1, string version2)
        {
            var v1 = new Version(version1);
            var v2 = new Version(version2);
            return v1.CompareTo(v2);
        }


        public string VersionNumberToString(VersionNumber version)
        {
            return version.MajorNumber.ToString() + "."
                + version.MinorNumber.ToString() + "."
                + version.BuildNumber.ToString() + "."
                + version.CoreNumber.ToString();
        }
    }
}
