// Stands in for Microsoft.Office.Interop.PowerPoint (the PowerPoint primary interop assembly): only the members
// Services/FileOpenerService.cs calls. PowerPoint is a host program that is not on this machine, so creating its
// Application object fails the way COM does when the class is not registered.
using System.Runtime.InteropServices;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public class Application
    {
        public Application()
        {
            // REGDB_E_CLASSNOTREG: PowerPoint.Application is not registered here.
            throw new COMException("Class not registered (PowerPoint.Application)", unchecked((int)0x80040154));
        }

        public MsoTriState Visible { get; set; }

        public ProtectedViewWindows ProtectedViewWindows { get; } = new ProtectedViewWindows();
    }

    public class ProtectedViewWindows
    {
        public void Open(string FileName, string ReadPassword, MsoTriState WithWindow)
        {
        }
    }
}
