/*
 * Lists five states of tresor creation, SilentCreating at 0 through Adding at 4. SilentCreating is
 * therefore the default value.
 */
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    public enum CreateTresorViewModelState
    {
        SilentCreating,
        Creating,
        Error,
        NameChoose,
        Adding
    }
}
