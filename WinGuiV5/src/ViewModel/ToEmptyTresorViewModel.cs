/*
 * One tresor row in an empty-all-trashes list, holding its id, name and trash size and a status
 * line built from the reader, shared and permission flags. Changing the size refreshes
 * Description, and changing any flag refreshes SpecialStateText. The constructor sets the
 * selection from CanEmptyTrash, so rows that cannot be emptied start unselected.
 */
using System;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
public class ToEmptyTresorViewModel : ViewModelBase {
    private string  name;
    public string Name
    {
        get => name;
        set
        {
            if (String.Equals(name, value, StringComparison.Ordinal)) return;
            name = value;
            this.NotifyPropertyChanged(nameof(Name));
        }
    }

    private UInt64  deletedItemInBytes;
    public UInt64 DeletedItemInBytes
    {
        get => deletedItemInBytes;
        set
        {
            if (deletedItemInBytes == value) return;
            deletedItemInBytes = value;
            this.NotifyPropertyChanged(nameof(Description));
            this.NotifyPropertyChanged(nameof(DeletedItemInBytes));
        }
    }

    private bool isReader;
    public bool IsReader
    {
        get => isReader;
        private set
        {
            if (isReader == value) return;
            isReader = value;
            this.NotifyPropertyChanged(nameof(SpecialStateText));
            this.NotifyPropertyChanged(nameof(IsReader));
        }
    }

    private bool isShared;
    public bool IsShared
    {
        get => isShared;
        private set
        {
            if (isShared == value) return;
            isShared = value;
            this.NotifyPropertyChanged( nameof(SpecialStateText) );
            this.NotifyPropertyChanged( nameof(IsShared) );
        }
    }

    /// <summary>
    /// The default of true is always overwritten by the constructor with CanEmptyTrash.
    /// </summary>
    private bool isSelected = true;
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

    private bool canEmptyTrash;
    public bool CanEmptyTrash
    {
    get => canEmptyTrash;
    set
    {
        if (canEmptyTrash == value) return;
        canEmptyTrash = value;
        this.NotifyPropertyChanged(nameof(SpecialStateText));
        this.NotifyPropertyChanged(nameof(CanEmptyTrash));
    }
    }

    public  string SpecialStateText
    {
    get
    {
        // The reader text takes precedence; for example, isReader true with canEmptyTrash true
        // still shows the viewer text.
        if (IsReader    ) return Resources.EmptyAllTrashes_ViewerTresor;
        // When emptying is allowed, shared tresors get a note and others get no text; when it is
        // not allowed, the no-permission text is shown.
        if (CanEmptyTrash) return IsShared ? Resources.EmptyAllTrashes_SharedTresor : string.Empty;
        else               return Resources.No_permission;
    }
    }

    private TresorId id;
    public TresorId Id
    {
        get => id;
        set
        {
            if (id == value) return;
            id = value;
            this.NotifyPropertyChanged(nameof(Id));
        }
    }

    /// <summary>
    /// The byte count is formatted by CommonUtils.FormatBytes with unit "B" and placed into the
    /// resource template.
    /// </summary>
    public string Description => SmartFormat.Smart.Format(Resources.EmptyAllTrashes_IndividualTresorTrashSizeBeforeDelete, CommonUtils.FormatBytes(DeletedItemInBytes, "B", true, true, false));

    public ToEmptyTresorViewModel( TresorId id, string name, bool isReader, ulong delBytes, bool isShared, bool canEmptyTrash )
    {
    Id               = id;
    Name             = name;
    DeletedItemInBytes   = delBytes;
    IsReader         = isReader;
    CanEmptyTrash    = canEmptyTrash;
    // This reads the property just assigned, so the initial selection follows the permission.
    IsSelected       = CanEmptyTrash;
    IsShared         = isShared;
    }
    }
}
