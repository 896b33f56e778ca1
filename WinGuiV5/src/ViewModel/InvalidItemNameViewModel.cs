/*
 * Represents one file or folder with an invalid name as a row of a resolve-invalid-names view. The
 * constructor splits the relative path into its containing directory and its name and turns the
 * highlighted name parts into (text, validity) pairs. It also wires a per-item rename command that
 * hands this item to the host's RenameItemCommand. UpdateSuggestedNameAsync later asks the core
 * for a valid Windows file-system name and stores it with HasSuggestion. Setters skip equal values
 * and raise change notifications, and RelPathWithoutName also refreshes RelPathGui.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Media;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;
using WinGuiV5.View;
using static Zenlavo.AsyncApi.Messages.DetailedHighlightedString.Types;
using DependencyProperty = System.Windows.DependencyProperty;

namespace WinGuiV5.ViewModel;

public class InvalidItemNameViewModel : ViewModelBase
{
    private ImageSource _FileImage;


    private bool _IsDirectory;


    private string _RelPathAndName;


    private string _RelPathWithoutName;


    private string _OriginalName;


    private string _SuggestedName;


    private bool _HasSuggestion;


    private List<Tuple<string, Validity>> _Highlights;


    private ICommand _RenameItemCommand;



    public ImageSource FileImage
    {
        get
        {
            return _FileImage;
        }
        set
        {
            if (Equals(_FileImage, value)) { return; }
            _FileImage = value;
            NotifyPropertyChanged("FileImage");
        }
    }

    public bool IsDirectory
    {
        get
        {
            return _IsDirectory;
        }
        set
        {

            if (_IsDirectory == value) { return; }
            _IsDirectory = value;
            NotifyPropertyChanged("IsDirectory");
        }
    }

    public string RelPathAndName
    {
        get
        {
            return _RelPathAndName;
        }
        set
        {

            if (String.Equals(_RelPathAndName, value, StringComparison.Ordinal)) { return; }
            _RelPathAndName = value;
            NotifyPropertyChanged("RelPathAndName");
        }
    }

    public string RelPathWithoutName
    {
        get
        {
            return _RelPathWithoutName;
        }
        set
        {

            if (String.Equals(_RelPathWithoutName, value, StringComparison.Ordinal)) { return; }
            _RelPathWithoutName = value;
            NotifyPropertyChanged("RelPathGui");
            NotifyPropertyChanged("RelPathWithoutName");
        }
    }

    public string RelPathGui
    {
        get
        {
            // Shows the directory path with " › " in place of each slash, so "a/b" becomes "a ›
            // b"; a null or empty path gives an empty string.
            if (!string.IsNullOrEmpty(this.RelPathWithoutName)) { return this.RelPathWithoutName.Replace("/", " › "); }
            return "";
        }
    }

    public string OriginalName
    {
        get
        {
            return _OriginalName;
        }
        set
        {

            if (String.Equals(_OriginalName, value, StringComparison.Ordinal)) { return; }
            _OriginalName = value;
            NotifyPropertyChanged("OriginalName");
        }
    }

    public string SuggestedName
    {
        get
        {
            return _SuggestedName;
        }
        set
        {

            if (String.Equals(_SuggestedName, value, StringComparison.Ordinal)) { return; }
            _SuggestedName = value;
            NotifyPropertyChanged("SuggestedName");
        }
    }

    public bool HasSuggestion
    {
        get
        {
            return _HasSuggestion;
        }
        set
        {

            if (_HasSuggestion == value) { return; }
            _HasSuggestion = value;
            NotifyPropertyChanged("HasSuggestion");
        }
    }

    public List<Tuple<string, Validity>> Highlights
    {
        get
        {
            return _Highlights;
        }
        set
        {

            // Compares list references, not contents, so assigning a new list holding the same
            // items still raises a notification.
            if (Equals(_Highlights, value)) { return; }
            _Highlights = value; NotifyPropertyChanged("Highlights");
        }
    }

    public ICommand RenameItemCommand
    {
        get
        {
            return _RenameItemCommand;
        }
        set
        {

            if (Equals(_RenameItemCommand, value)) { return; }
            _RenameItemCommand = value;
            NotifyPropertyChanged("RenameItemCommand");
        }
    }

    public InvalidItemNameViewModel(ImageSource pic, string originalRelPathAndName, bool isDir, List<DetailedHighlightedString.Types.Part> highlights, ResolveInvalidNamesViewModel host)
    {
        this.IsDirectory = isDir;
        this.FileImage = pic;
        this.RelPathAndName = originalRelPathAndName;
        this.RelPathWithoutName = MyPath.GetContainingDirectoryName(this.RelPathAndName);
        this.OriginalName = MyPath.GetFileName(originalRelPathAndName);
        // Each part's text and validity are copied into a tuple, and the parts keep their order.
        this.Highlights = highlights.Select(x => new Tuple<string, Validity>(x.Part_, x.Validity)).ToList();
        // The command ignores its parameter and always passes this item to the host, which
        // performs the rename.
        this.RenameItemCommand = new DelegateCommand(sender => host.RenameItemCommand.Execute(this));
    }

    /// <summary>
    /// Keeps only the trailing parts that belong to the last path element. Walking from the end, it
    /// keeps each part without a slash; the first part that contains one is cut after its last
    /// slash, kept, and ends the walk. The result is then reversed back into the original order, so
    /// parts ["dir/fi", "le?"] give ["fi", "le?"].
    /// </summary>
    private List<DetailedHighlightedString.Types.Part> FixHighlights(List<DetailedHighlightedString.Types.Part> highlights)
    {
        List<DetailedHighlightedString.Types.Part> ret = new List<DetailedHighlightedString.Types.Part>();
        for (int i = highlights.Count - 1; i >= 0; i--)
        {
            var tmp = highlights[i];
            if (!tmp.Part_.Contains('/'))
            {
                ret.Add(tmp);
            }
            else
            {
                tmp.Part_ = tmp.Part_.Substring(tmp.Part_.LastIndexOf('/') + 1);
                ret.Add(tmp);
                break;
            }
        }
        ret.Reverse();

        return ret;
    }

    public async Task UpdateSuggestedNameAsync()
    {
        // Only the file name, without its directory, is sent to get a suggestion.
        var ss = await CoreBase.SuggestValidWindowsFSPathElementAsync(MyPath.GetFileName(RelPathAndName));
        this.SuggestedName = ss.Result.Path;
        // HasSuggestion is set after SuggestedName, so a view that shows the suggestion based on
        // this flag already sees the new name.
        this.HasSuggestion = true;
    }
}
