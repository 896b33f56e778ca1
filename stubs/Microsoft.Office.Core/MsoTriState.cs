// Stands in for Microsoft.Office.Core (office.dll, the shared Office interop types): only MsoTriState, which
// Services/FileOpenerService.cs passes to PowerPoint.
namespace Microsoft.Office.Core
{
    public enum MsoTriState
    {
        msoTrue = -1,
        msoFalse = 0
    }
}
