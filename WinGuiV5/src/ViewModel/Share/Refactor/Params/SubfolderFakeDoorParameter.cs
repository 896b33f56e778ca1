/*
 * Adds no members to ShareFolderParameter; its constructor forwards all three arguments, with the
 * same defaults, to the base.
 */
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel.Share.Refactor.Params
{
    public class SubfolderFakeDoorParameter : ShareFolderParameter
    {
        public SubfolderFakeDoorParameter(TresorId tresorId, string relPath = "", MetricsSource source = MetricsSource.Unknown)
            : base(tresorId, relPath, source)
        {
        }
    }
}
