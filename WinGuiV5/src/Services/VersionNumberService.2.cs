/*
 * Reads the executing assembly's version once, at construction, and exposes it as a VersionNumber
 * message, as its four parts, as a dotted string and through string comparisons.
 */
using System.Reflection;
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.Services
{
    public class VersionNumberService : IVersionNumberService
    {
        public VersionNumber VersionNumber { get; }

        public VersionNumberService()
        {
            var appVersion = Assembly.GetExecutingAssembly().GetName().Version;

            // The assembly version's Revision part is stored as CoreNumber.
            VersionNumber = new VersionNumber
            {
                MajorNumber = (uint)appVersion.Major, MinorNumber = (uint)appVersion.Minor,
                BuildNumber = (uint)appVersion.Build, CoreNumber = (uint)appVersion.Revision
            };
        }

        public uint Major => VersionNumber.MajorNumber;
        public uint Minor => VersionNumber.MinorNumber;
        public uint Build => VersionNumber.BuildNumber;
        public uint Core => VersionNumber.CoreNumber;

        public VersionNumber GetVersionNumber()
        {
            return VersionNumber;
        }

        public string GetVersionNumberString()
        {
            return VersionNumberToString(VersionNumber);
        }

        public int CompareTo(string otherVersionNumber) => CompareTwoVersions(GetVersionNumberString(), otherVersionNumber);

        public int CompareTwoVersions(string version1, string version2)
        {
            var v1 = new System.Version(version1);
            var v2 = new System.Version(version2);

            return v1.CompareTo(v2);
        }

        public string VersionNumberToString(VersionNumber version)
        {
            return $"{version.MajorNumber}.{version.MinorNumber}.{version.BuildNumber}.{version.CoreNumber}";
        }
    }
}
