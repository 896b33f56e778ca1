/*
 * Navigation parameters for the empty-trashes dialog. Each subclass adds the data for one case to
 * the shared DesiredState: lonely tresors with their sizes, items and an OnlyReader flag, a plain
 * tresor count, or failed tresors with an IsReader flag.
 */
using System;
using WinGuiV5.ViewModel;

namespace WinGuiV5.ViewModel
{
    public class EmptyTrashesViewModelNavigationParameterBase
    {
        public EmptyTrashesWindowStates DesiredState { get; set; }
    }

    public class EmptyTrashesViewModelNavigationParameterLonelyTresors : EmptyTrashesViewModelNavigationParameterBase
    {
        public int LonelyTresors { get; set; }
        public UInt64 FullSize { get; set; }
        public UInt64 SharedTresorSize { get; set; }
        public ToEmptyTresorViewModel[] Tresors { get; set; }
        public bool OnlyReader { get; set; }
    }

    public class EmptyTrashesViewModelNavigationParameterTresorCount : EmptyTrashesViewModelNavigationParameterBase
    {
        public int TresorCount{ get; set; }
    }

    public class EmptyTrashesViewModelNavigationParameterFailedTresor : EmptyTrashesViewModelNavigationParameterBase
    {
        public bool IsReader { get; set; }
        public FailedTresorViewModel[] FailedTresors { get; set; }
    }
}
