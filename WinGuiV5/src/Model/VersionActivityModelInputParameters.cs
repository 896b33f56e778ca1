/*
 * Identifies the tresor state and relative path whose version activity is requested.
 */
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.Model
{
    internal class VersionActivityModelInputParameters : IModelInputParameters
    {
        public ProtoWrapper<TresorState> TresorProto { get; set; }
        public string RelPath { get; set; }
    }
}
