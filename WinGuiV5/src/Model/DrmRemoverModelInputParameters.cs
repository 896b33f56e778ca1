/*
 * Bundles an IRmsModel, a TresorId and a selected folder's relative path as model input
 * parameters.
 */
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.Model
{
    class DrmRemoverModelInputParameters : IModelInputParameters
    {
        public IRmsModel RmsModel { get; set; }
        public TresorId TresId { get; set; }
        public string SelectedFolderRelPath { get; set; }
    }
}
