/*
 * Declares a tresor entry's id, name, path and permission, two commands and a CloseIssues call.
 * The Host property links the entry back to an ITresorsViewModel.
 */
using Zenlavo.AsyncCore.ManagedWrapper;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.ZenlavoModel;
using System.Windows.Input;

namespace WinGuiV5.ViewModel
{
    public interface ITresorViewModel
    {
        TresorId Id { get; }

        string Name { get; }

        string Path { get; }

        TresorMemberState.Types.Permission Permission { get; }

        ITresorsViewModel Host { get; }

        ICommand OpenTresorInExplorer { get; }

        ICommand MountTresorAndSelectiveSyncFolderCommand { get; }

        void CloseIssues();
    }
}
