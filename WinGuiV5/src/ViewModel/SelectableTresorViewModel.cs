/*
 * Pairs a tresor state with a current selection flag and keeps the flag it was constructed with in
 * OriginalSelected. Because that setter is private, the flag stays fixed after construction, so
 * callers can compare the current selection with the initial one. Each setter skips notification
 * when the value is unchanged.
 */
using GalaSoft.MvvmLight;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.ViewModel
{
public class SelectableTresorViewModel : ViewModelBase
{
    private ProtoWrapper<TresorState> tresor;
    public  ProtoWrapper<TresorState> Tresor
    {
        get => tresor;
        set
        {
            if (Equals(tresor, value)) return;
            tresor = value;
            this.NotifyPropertyChanged(nameof(Tresor));
        }
    }

    private bool isSelected;
    public bool IsSelected
    {
        get => isSelected;
        set
        {
            if (isSelected == value) return;
            isSelected = value;
            this.NotifyPropertyChanged(nameof(IsSelected));
        }
    }

    /// <summary>
    /// Set once, from the constructor's isSelected argument.
    /// </summary>
    private bool originalSelected;
    public  bool OriginalSelected 
    {
        get => originalSelected;
        private set
        {
            if (originalSelected == value) return;
            originalSelected = value;
            this.NotifyPropertyChanged(nameof(OriginalSelected));
        }
    }

    public SelectableTresorViewModel(bool isSelected, ProtoWrapper<TresorState> tresor)
    {
        IsSelected     = isSelected;
        OriginalSelected = isSelected;
        Tresor         = tresor;
    }
}

}
