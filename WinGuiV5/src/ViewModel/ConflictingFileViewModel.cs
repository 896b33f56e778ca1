namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// One file or folder that already exists at the target of an upload, move or copy.
    /// </summary>
    public class ConflictingFileViewModel : ViewModelBase
    {
        public ConflictingFileViewModel(string name, bool isFolder, string tresorName = null, string sourceTresorName = null)
        {
            Name = name;
            IsFolder = isFolder;
            TresorName = tresorName;
            SourceTresorName = sourceTresorName;
        }

        public string Name { get; }

        public bool IsFolder { get; }

        public string TresorName { get; }

        public string SourceTresorName { get; }
    }
}
