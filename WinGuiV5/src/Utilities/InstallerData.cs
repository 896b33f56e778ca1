namespace WinGuiV5.Utilities
{
    /// <summary>
    /// What the installer's file name tells about the user (ContextEnvironment.GetDataFromInstallerName):
    /// e-mail and name to prefill, the screen to start on, and whether it is the basic installer.
    /// </summary>
    public class InstallerData
    {
        public string Email { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public bool IsBasic { get; set; }

        public StartScreen ScreenStartInfo { get; set; }

        /// <summary>
        /// Co-registration info handed on to the registration screen.
        /// </summary>
        public string Coregistration { get; set; }
    }
}
