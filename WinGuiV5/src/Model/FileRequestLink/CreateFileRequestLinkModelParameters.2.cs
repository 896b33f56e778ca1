/*
 * Holds a tresor id, its name and a relative path for creating a file request link.
 */
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;

namespace WinGuiV5.Model.FileRequestLink
{
    class CreateFileRequestLinkModelParameters : IModelInputParameters
    {
        public TresorId TresorId { get; set; }
        public string TresorName { get; set; }

        public string RelPath { get; set; }
    }
}
