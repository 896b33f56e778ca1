/*
 * Carries what a resolve-invalid-names screen needs: the files in error, their tresor, and a
 * separate count of invalid items.
 */
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Model
{
    internal class ResolveInvalidNamesModelInputParameters: CurrentUserInputParameters
    {
        public FilesInErrorType Invalids { get; set; }

        public TresorId TresorId { get; set; }

        public int RealInvalidItemCount { get; set; }
    }
}
