/*
 * Holds a contact's first name, last name and email for binding and derives a full name and a
 * display name from them. Each setter ignores a value that is ordinally equal to the current one;
 * otherwise it stores the value and raises change notifications for the derived properties that
 * depend on it and for itself. Both constructors fill the fields through these setters, either
 * from plain strings or from a ContactState.
 */
using System;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.ViewModel;

public class CompletingUserViewModel : ViewModelBase
{
    private string _FirstName;


    private string _LastName;


    private string _Email;


    public string FirstName
    {
        get
        {
            return _FirstName;
        }
        set
        {

            if (String.Equals(_FirstName, value, StringComparison.Ordinal)) { return; }
            _FirstName = value;
            NotifyPropertyChanged("FullName");
            NotifyPropertyChanged("DisplayName");
            NotifyPropertyChanged("FirstName");
        }
    }

    public string LastName
    {
        get
        {
            return _LastName;
        }
        set
        {

            if (String.Equals(_LastName, value, StringComparison.Ordinal)) { return; }
            _LastName = value;
            NotifyPropertyChanged("FullName");
            NotifyPropertyChanged("DisplayName");
            NotifyPropertyChanged("LastName");
        }
    }

    public string Email
    {
        get
        {
            return _Email;
        }
        set
        {

            if (String.Equals(_Email, value, StringComparison.Ordinal)) { return; }
            _Email = value;
            NotifyPropertyChanged("DisplayName");
            NotifyPropertyChanged("Email");
        }
    }

    public string FullName
    {
        get
        {
            // A null part concatenates as empty, so first name "Ann" with a null last name gives
            // "Ann " with a trailing space.
            return FirstName + " " + LastName;
        }
    }

    public string DisplayName
    {
        get
        {
            // Falls back to the email alone when either name is null or empty: "Ann", "" and "a@x"
            // give "a@x", while "Ann", "Lee" and "a@x" give "Ann Lee (a@x)".
            if (String.IsNullOrEmpty(FirstName) || String.IsNullOrEmpty(LastName)) { return Email; }
            return FirstName + " " + LastName + " (" + Email + ")";
        }
    }

    public CompletingUserViewModel(string fnam, string lnam, string mail)
    {
        FirstName = fnam;
        LastName = lnam;
        Email = mail;
    }

    public CompletingUserViewModel(ContactState user)
    {
        FirstName = user.FirstName;
        LastName = user.LastName;
        Email = user.EmailOrDomain;
    }
}
