/*
 * Plain property bag of flags and a folder path, handed along when a tresor is created; it
 * contains no logic.
 */
using WinGuiV5.Utilities;

namespace WinGuiV5.NavigationParameters
{
    public class CreateTresorNavigationParameter
    {
        public bool IsSilent { get; set; }
        public string MandatoryFolderPath { get; set; }

        public bool IsCreateAndShare { get; set; }

        public bool IsV3 { get; set; }
    }
}
