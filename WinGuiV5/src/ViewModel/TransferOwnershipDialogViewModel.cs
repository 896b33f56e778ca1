/*
 * Holds the tresor name and the new owner's name and email for a transfer-ownership dialog. Each
 * setter notifies only when the value differs by ordinal comparison, so a change in case alone
 * still notifies.
 */
using System;
using GalaSoft.MvvmLight;
using WinGuiV5.Properties;

namespace WinGuiV5.ViewModel
{
public class TransferOwnershipDialogViewModel : ViewModelBase
{
    private string tresorName;
    /// <summary>
    /// The notification uses nameof(Tresorname), so bindings must use this spelling and not the
    /// field's.
    /// </summary>
    public string Tresorname
    {
        get => tresorName;
        set
        {
            if (String.Equals(tresorName, value, StringComparison.Ordinal)) return;
            tresorName = value;
            this.NotifyPropertyChanged(nameof(Tresorname));
        }
    }

    private string newOwnerName;
    public string NewOwnerName
    {
        get => newOwnerName;
        set
        {
            if (String.Equals(newOwnerName, value, StringComparison.Ordinal)) return;
            newOwnerName = value;
            this.NotifyPropertyChanged(nameof(NewOwnerName));
        }
    }

    private string newOwnerEmail;
    public string NewOwnerEmail
    {
        get => newOwnerEmail;
        set
        {
            if (String.Equals(newOwnerEmail, value, StringComparison.Ordinal)) return;
            newOwnerEmail = value;
            this.NotifyPropertyChanged(nameof(NewOwnerEmail));
        }
    }
}
}
