namespace WinGuiV5
{
    /// <summary>
    /// Information about the title of this assembly genereated on the build server
    /// </summary>
    public static class GeneratedAssemblyTitleInfo
    {
        /// <summary>
        /// Contains the generated assembly title
        /// </summary>
        public const string Title = "Zenlavo";
    }
}
