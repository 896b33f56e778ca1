using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Utilities
{
	public class ZenlavoLanguage : ViewModelBase
	{
		private string basicName;
		/// <summary>
		/// English name e.g. "Hungarian"
		/// MenuBarViewModel also resolves this and therefore this is distinct from the displayable language name.
		/// </summary>
		public string LanguageName
		{
			get { return basicName; }
			set
			{
				// Ordinal, case-sensitive comparison; assigning an equal value raises no
				// notification.
				if (string.Equals(basicName, value))
					return;

				basicName = value;
				// LanguageNameGui is built from this value, so bindings to it are notified as
				// well.
				NotifyPropertyChanged("LanguageNameGui");
				NotifyPropertyChanged();
			}
		}

		private string countrySpecificName;
		/// <summary>
		/// The name of the language on that language e.g "Magyar"
		/// </summary>
		public string CountrySpecificLanguageName
		{
			get { return countrySpecificName; }
			set
			{
				if (string.Equals(countrySpecificName, value))
					return;

				countrySpecificName = value;
				NotifyPropertyChanged("LanguageNameGui");
				NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// The language code ({lang-Abbrevation}-{country/region-Abbrevation} e.g. hu-HU) of the language 
		/// </summary>
		private string niceLanguageCode;
		public string NiceLanguageCode
		{
			get { return niceLanguageCode; }
			set
			{
				// NiceLanguageCode and UglyLanguageCode are set separately, and nothing keeps them
				// in step.
				if (string.Equals(niceLanguageCode, value))
					return;

				niceLanguageCode = value;
				NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// The language code in lowercase without dash between the lang and country/region abbrevation e.g hu-HU -> huhu
		/// </summary>
		private string uglyLanguageCode;
		public string UglyLanguageCode
		{
			get { return uglyLanguageCode; }
			set
			{
				if (string.Equals(uglyLanguageCode, value))
					return;

				uglyLanguageCode = value;
				NotifyPropertyChanged();
			}
		}

		public string LanguageNameGui
		{
			// Gives "Magyar (Hungarian)"; a null part shows as empty, as in " (Hungarian)".
			get { return CountrySpecificLanguageName + " (" + LanguageName + ")"; }
		}

		public override string ToString()
		{
			return LanguageNameGui;
		}

		private SelectableLanguage language;
		public SelectableLanguage Language
		{
			get { return language; }
			set
			{
				// Assigning an equal value raises no notification.
				if (language == value)
					return;

				language = value;
				NotifyPropertyChanged();
			}
		}
	}
}
