// Stands in for Microsoft.Office.Interop.Word (the Word primary interop assembly): only the members
// Services/FileOpenerService.cs calls. Word is a host program that is not on this machine, so creating its
// Application object fails the way COM does when the class is not registered.
using System.Runtime.InteropServices;


namespace Microsoft.Office.Interop.Word
{
    public class Application
    {
        public Application()
        {
            // REGDB_E_CLASSNOTREG: Word.Application is not registered here.
            throw new COMException("Class not registered (Word.Application)", unchecked((int)0x80040154));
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
