using System.Globalization;
using System.Threading;
using WinGuiV5.Utilities;

namespace WinGuiV5.ZenlavoModel
{
    /// <summary>
    /// The language of the client: the one chosen in the settings (Settings.Language), or the
    /// operating system's UI language while none is chosen. Its codes are the engine's supported
    /// language codes (CoreInitializer: en-US, de, hu, fr-FR, es-ES) and the two-letter codes of
    /// the localised images ("name-de.png").
    /// </summary>
    public class LanguageHandler
    {
        public string DefaultZenlavoAppLanguageImageCode => "en";

        public SelectableLanguage CurrentZenlavoAppLanguage
        {
            get
            {
                var chosen = Properties.Settings.Default.Language;
                if (chosen != SelectableLanguage.Missing)
                    return chosen;

                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "de": return SelectableLanguage.German;
                    case "hu": return SelectableLanguage.Hungarian;
                    case "es": return SelectableLanguage.Spanish;
                    case "fr": return SelectableLanguage.French;
                    default: return SelectableLanguage.English;
                }
            }
        }

        /// <summary>The engine's code of the language; null for Missing and Keys (the engine keeps its default).</summary>
        public string ToServerString(SelectableLanguage language)
        {
            switch (language)
            {
                case SelectableLanguage.English: return "en-US";
                case SelectableLanguage.German: return "de";
                case SelectableLanguage.Hungarian: return "hu";
                case SelectableLanguage.French: return "fr-FR";
                case SelectableLanguage.Spanish: return "es-ES";
                default: return null;
            }
        }

        public string GetCurrentZenlavoAppLanguageImageCode()
        {
            var code = ToServerString(CurrentZenlavoAppLanguage);
            return code == null ? DefaultZenlavoAppLanguageImageCode : new CultureInfo(code).TwoLetterISOLanguageName;
        }

        /// <summary>Saves the choice and switches the UI culture of this thread and of the resources to it.</summary>
        public void SetLanguage(SelectableLanguage language)
        {
            Properties.Settings.Default.Language = language;
            Properties.Settings.Default.Save();

            var code = ToServerString(CurrentZenlavoAppLanguage);
            if (code == null)
                return;
            var culture = new CultureInfo(code);
            Thread.CurrentThread.CurrentUICulture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;
            Properties.Resources.Culture = culture;
            LocalizedStrings.Current.InvokePropertyChanged();
        }
    }
}
