/*
 * Looks up localized strings with targeted rewording for LCID 1033 (US English) and LCID 1031
 * (German). A fixed override table is checked first; otherwise, whole-word forms of "tresor" in
 * the resource text are swapped for folder words. Other cultures get the plain resource string,
 * which can be null, while the two handled cultures return empty for a missing key.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Text.RegularExpressions;

namespace WinGuiV5.Utilities
{
    public static class SimpleViewUtils
    {
        /// <summary>
        /// Overrides for 1033 that replace the resource text outright, looked up by exact resource
        /// key.
        /// </summary>
        private static readonly Dictionary<string, string> EnglishTranslations = new Dictionary<string, string> {
            { "TresorViewModel_PinTresor", "Add to Favorites" },
            { "TresorViewModel_UnpinTresor", "Remove from Favorites" },
            { "SelectedTresor_PinTooltip", "Add this Folder to favorites so that you can find it easily." },
            { "SelectedTresor_UnPinTooltip", "Remove this Folder from favorites." },
            { "Toast_TresorPinned", "{0} Folder was added to favorites" },
            { "Toast_TresorUnpinned", "{0} Folder was removed from favorites" },
            { "MasteringZenlavo_ItemHeader_Link", "Create a link to a file and share it" },
            { "MasteringZenlavo_ItemHeader_Share", "Invite members to a folder" },
            { "MainWindow_Navigation_Tresors", "All Files" }
        };

        /// <summary>
        /// Overrides for 1031; this table has one key more than the English one, and that key falls
        /// through to the resource text for 1033.
        /// </summary>
        private static readonly Dictionary<string, string> GermanTranslations = new Dictionary<string, string> {
            { "TresorViewModel_PinTresor", "Zu Favoriten hinzufügen" },
            { "TresorViewModel_UnpinTresor", "Aus Favoriten entfernen" },
            { "SelectedTresor_PinTooltip", "Fügen Sie diesen Ordner zu den Favoriten hinzu, um ihn einfach finden zu können." },
            { "SelectedTresor_UnPinTooltip", "Entfernen Sie diesen Ordner aus den Favoriten." },
            { "Toast_TresorPinned", "Ordner {0} wurde zu den Favoriten hinzugefügt" },
            { "Toast_TresorUnpinned", "Ordner {0} wurde aus den Favoriten entfernt" },
            { "MasteringZenlavo_ItemHeader_Link", "Erstellen Sie einen Link zu einer Datei und teilen Sie diesen" },
            { "MasteringZenlavo_ItemHeader_Share", "Laden Sie Mitglieder zu einem Ordner ein" },
            { "MainWindow_Navigation_Tresors", "Alle Dateien" },
            { "TresorHeader_Invitation", "Einladungen" }
        };

        public static string Replace(ResourceManager resourceManager, string key, CultureInfo resourceCulture)
        {

            // translation exceptions, where we want targeted string replacements
            if (resourceCulture.LCID == 1033)
            {
                // This branch matches LCID 1033 exactly, so en-GB (2057), like any culture other
                // than 1033 and 1031, gets the plain resource string without rewording.
                if (EnglishTranslations.TryGetValue(key, out var result))
                    return result;

                string wording = resourceManager.GetString(key, resourceCulture);
                if (wording == null)
                    return string.Empty;

                // replacing here doesn't produces incorrect results in the following context:
                //     "DIFFERENT_USER_CONFIRMATION_before_move_TITLE": "Dies ist neuen Ordner von %ANOTHERMAIL"
                wording = ReplaceWithHeuristics(wording, "tresors", "Folders");
                return ReplaceWithHeuristics(wording, "tresor", "Folder");
            }

            if (resourceCulture.LCID == 1031)
            {
                if (GermanTranslations.TryGetValue(key, out var result))
                    return result;

                string wording = resourceManager.GetString(key, resourceCulture);
                if (wording == null)
                    return string.Empty;

                // replacing here doesn't produces incorrect results in the following context:
                //     "DIFFERENT_USER_CONFIRMATION_before_move_TITLE": "Dies ist neuen Ordner von %ANOTHERMAIL"
                wording = ReplaceWithHeuristics(wording, "tresoren", "Ordnern");
                // Each word form needs its own pattern because \b keeps "tresor" from matching
                // inside "tresors" or "tresoren".
                wording = ReplaceWithHeuristics(wording, "tresore", "Ordnern");
                wording = ReplaceWithHeuristics(wording, "tresors", "Ordners");
                return ReplaceWithHeuristics(wording, "tresor", "Ordner");
            }

            return resourceManager.GetString(key, resourceCulture);
        }

        /// <summary>
        /// Replaces every whole-word, case-insensitive occurrence of from in str with to, using the
        /// casing of to. For example, with from "tresors" and to "Folders", "Open Tresors" becomes
        /// "Open Folders".
        /// </summary>
        public static string ReplaceWithHeuristics(string str, string from, string to)
        {
            string result = str;
            foreach (Match match in Regex.Matches(str,
                $@"\b{from}\b", // matches whole tokens only
                RegexOptions.IgnoreCase))
            {
                // The match already equals from ignoring case, so in the usual case the position
                // found is 0 and the whole match becomes to.
                int replacePosition = match.Value.IndexOf(from, StringComparison.CurrentCultureIgnoreCase);
                if (replacePosition >= 0)
                {
                    string replacedValue = match.Value.Remove(replacePosition, from.Length).Insert(replacePosition, to);
                    result = result.Remove(match.Index, match.Length).Insert(match.Index, replacedValue);
                }
            }

            return result;
        }
    }
}
