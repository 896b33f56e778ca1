/*
 * Carries the tresor id, tresor name and relative path used to create a file request link.
 */
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.Model.FileRequestLink
{
	internal class CreateFileRequestLinkModelParameters : IModelInputParameters
	{
		public TresorId TresorId { get; set; }
		public string TresorName { get; set; }
		public string RelPath { get; set; }
	}
}
