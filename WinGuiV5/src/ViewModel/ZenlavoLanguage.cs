/*
 * Holds the display data for one selectable language and raises change notifications so that bound
 * views refresh. Each string setter compares with ordinal equality and returns without notifying
 * when the value is unchanged.
 */
using System;

namespace WinGuiV5.ViewModel
{
    public class ZenlavoLanguage : ViewModelBase
    {
        public string LanguageName
        {
            get { return _languageName; }
            set
            {
                if (string.Equals(_languageName, value, StringComparison.Ordinal))
                {
                    return;
                }

                _languageName = value;
                // LanguageName_GUI is computed from this value and has no setter of its own, so
                // its change must be raised here.
                NotifyPropertyChanged("LanguageName_GUI");
                NotifyPropertyChanged();
            }
        }

        public string CountrySpecificLanguageName
        {
            get { return _languageName_Country; }
            set
            {
                if (string.Equals(_languageName_Country, value, StringComparison.Ordinal))
                {
                    return;
                }
                _languageName_Country = value;
                // The combined label depends on this value as well, so it is announced too.
                NotifyPropertyChanged("LanguageName_GUI");
                NotifyPropertyChanged();
            }
        }

        public string NiceLanguageCode
        {
            get { return _niceLanguageCode; }
            set
            {
                if (string.Equals(_niceLanguageCode, value, StringComparison.Ordinal))
                {
                    return;
                }
                _niceLanguageCode = value;
                NotifyPropertyChanged();
            }
        }
        public string UglyLanguageCode
        {
            get { return _uglyLanguageCode; }
            set
            {
                if (string.Equals(_uglyLanguageCode, value, StringComparison.Ordinal))
                {
                    return;
                }
                _uglyLanguageCode = value;
                NotifyPropertyChanged();
            }
        }

        public string LanguageName_GUI
        {
            // String concatenation treats null as empty, so "Deutsch" and "German" give "Deutsch
            // (German)", and an unset country name gives " (German)".
            get { return CountrySpecificLanguageName + " (" + LanguageName + ")"; }
        }

        public SelectableLanguage Language
        {
            get { return _language; }
            set
            {
                // Uses the == operator of SelectableLanguage, so what counts as unchanged depends
                // on that type.
                if (_language == value)
                    return;
                _language = value;
                NotifyPropertyChanged();
            }
        }

        private string _languageName;
        private string _languageName_Country;
        private string _niceLanguageCode;
        private string _uglyLanguageCode;
        private SelectableLanguage _language;
    }
}
