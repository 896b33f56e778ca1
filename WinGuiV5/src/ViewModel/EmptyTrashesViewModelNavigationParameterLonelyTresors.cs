/*
 * Empty-trashes navigation payload that carries a lonely-tresor count, two unsigned byte sizes,
 * the tresor view models to empty and an only-reader flag.
 */
namespace WinGuiV5.ViewModel
{
    public class EmptyTrashesViewModelNavigationParameterLonelyTresors : EmptyTrashesViewModelNavigationParameterBase
    {
        public int LonelyTresors { get; set; }

        public ulong FullSize { get; set; }

        public ulong SharedTresorSize { get; set; }

        public ToEmptyTresorViewModel[] Tresors { get; set; }

        public bool OnlyReader { get; set; }
    }
}
