namespace WinGuiV5
{
    /// <summary>
    /// Information about the version of this assembly genereated on the build server
    /// </summary>
    public static class GeneratedAssemblyVersionInfo
    {
        /// <summary>
        /// Contains the generated assembly version
        /// </summary>
        public const string Version = "3.5.3288.2250";
    }
}
