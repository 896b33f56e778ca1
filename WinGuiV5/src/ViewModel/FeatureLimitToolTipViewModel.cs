/*
 * Bindable title and description for a feature-limit tooltip. Each setter ignores a value that is
 * ordinally equal to the current one; otherwise it stores the value and raises a change
 * notification for that property alone, since neither property depends on the other.
 */
using System;
using System.Windows;

namespace WinGuiV5.ViewModel;

public class FeatureLimitToolTipViewModel : ViewModelBase
{
    private string _Title;

    private string _Description;

    public string Title
    {
        get
        {
            return _Title;
        }
        set
        {

            if (String.Equals(_Title, value, StringComparison.Ordinal)) { return; }
            _Title = value;
            NotifyPropertyChanged("Title");
        }
    }

    public string Description
    {
        get
        {
            return _Description;
        }
        set
        {

            if (String.Equals(_Description, value, StringComparison.Ordinal)) { return; }
            _Description = value;
            NotifyPropertyChanged("Description");
        }
    }
}
