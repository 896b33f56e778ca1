/*
 * Looks up localized strings and rewrites the word "tresor" into folder wording for English (LCID
 * 1033) and German (LCID 1031). For each of these cultures, a fixed override table is checked
 * first by exact key. Otherwise the ResourceManager text is taken, and whole-word,
 * case-insensitive regex replacement runs over it. Any other culture gets the ResourceManager
 * string unchanged.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Text.RegularExpressions;

namespace WinGuiV5.Utilities
{
    public static class SimpleViewUtils
    {

        /// <summary>
        /// Keys are matched with the default, case-sensitive comparer. An entry here wins outright,
        /// and no word replacement is applied to it.
        /// </summary>
        static readonly Dictionary<string, string> EnglishTranslations = new Dictionary<string, string>() {
            { "TresorViewModel_PinTresor", "Add to Favorites" },
            { "TresorViewModel_UnpinTresor", "Remove from Favorites" },
            { "SelectedTresor_PinTooltip", "Add this Folder to favorites so that you can find it easily." },
            { "SelectedTresor_UnPinTooltip", "Remove this Folder from favorites." },
            { "Toast_TresorPinned", "{0} Folder was added to favorites" },
            { "Toast_TresorUnpinned", "{0} Folder was removed from favorites" },
            { "MasteringZenlavo_ItemHeader_Link", "Create a link to a file and share it" },
            { "MasteringZenlavo_ItemHeader_Share", "Invite members to a folder" },
            { "MainWindow_Navigation_Tresors", "All Files" },
        };

        /// <summary>
        /// This table has one key more than the English one, TresorHeader_Invitation, so in English
        /// that key falls back to the resource text with replacement.
        /// </summary>
        static readonly Dictionary<string, string> GermanTranslations = new Dictionary<string, string>() {
            { "TresorViewModel_PinTresor", "Zu Favoriten hinzufügen" },
            { "TresorViewModel_UnpinTresor", "Aus Favoriten entfernen" },
            { "SelectedTresor_PinTooltip", "Fügen Sie diesen Ordner zu den Favoriten hinzu, um ihn einfach finden zu können." },
            { "SelectedTresor_UnPinTooltip", "Entfernen Sie diesen Ordner aus den Favoriten." },
            { "Toast_TresorPinned", "Ordner {0} wurde zu den Favoriten hinzugefügt" },
            { "Toast_TresorUnpinned", "Ordner {0} wurde aus den Favoriten entfernt" },
            { "MasteringZenlavo_ItemHeader_Link", "Erstellen Sie einen Link zu einer Datei und teilen Sie diesen" },
            { "MasteringZenlavo_ItemHeader_Share", "Laden Sie Mitglieder zu einem Ordner ein" },
            { "MainWindow_Navigation_Tresors", "Alle Dateien" },
            { "TresorHeader_Invitation", "Einladungen" },
        };

        public static string Replace(ResourceManager resourceManager, string key, CultureInfo resourceCulture)
        {
            // Only the exact LCID matches here. English (United Kingdom), 2057, for example, skips
            // this branch and returns the resource string unaltered.
            if (resourceCulture is not null && resourceCulture.LCID == 1033)
            {
                if (EnglishTranslations.TryGetValue(key, out var value))
                {
                    return value;
                }

                string text = resourceManager.GetString(key, resourceCulture);
                if (text is null)
                {
                    // For these two cultures a missing resource gives an empty string. Other
                    // cultures return whatever GetString returns, which may be null.
                    return string.Empty;
                }

                // The replacement text has fixed case. "Open TRESORS" becomes "Open Folders", and
                // "the tresor" becomes "the Folder".
                text = ReplaceWithHeuristics(text, "tresors", "Folders");
                text = ReplaceWithHeuristics(text, "tresor", "Folder");

                return text;
            }

            if (resourceCulture is not null && resourceCulture.LCID == 1031)
            {
              
                if (GermanTranslations.TryGetValue(key, out var value))
                {
                    return value;
                }

                string text = resourceManager.GetString(key, resourceCulture);
                if (text is null)
                {
                    return string.Empty;
                }

                // German plurals "Tresoren" and "Tresore" both become "Ordnern". For example, "Der
                // Tresor wurde geteilt" becomes "Der Ordner wurde geteilt".
                text = ReplaceWithHeuristics(text, "tresoren", "Ordnern");
                text = ReplaceWithHeuristics(text, "tresore", "Ordnern");
                text = ReplaceWithHeuristics(text, "tresors", "Ordners");
                text = ReplaceWithHeuristics(text, "tresor", "Ordner");

                return text;
            }


            // A null culture also ends here, and GetString then uses the resource manager's
            // current UI culture.
            return resourceManager.GetString(key, resourceCulture);
        }

        public static string ReplaceWithHeuristics(string str, string from, string to)
            => Regex.Replace(str, @"\b" + Regex.Escape(from) + @"\b", to, RegexOptions.IgnoreCase);
    }
}
