// Stands in for Microsoft.Office.Interop.Excel (the Excel primary interop assembly): only the members
// Services/FileOpenerService.cs calls. Excel is a host program that is not on this machine, so creating its
// Application object fails the way COM does when the class is not registered.
using System.Runtime.InteropServices;


namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Application()
        {
            // REGDB_E_CLASSNOTREG: Excel.Application is not registered here.
            throw new COMException("Class not registered (Excel.Application)", unchecked((int)0x80040154));
        }

        public bool Visible { get; set; }

        public ProtectedViewWindows ProtectedViewWindows { get; } = new ProtectedViewWindows();
    }

    public class ProtectedViewWindows
    {
        public void Open(string FileName)
        {
        }
    }
}
