// Stands in for Microsoft.Office.Interop.Outlook (the Outlook primary interop assembly): only the
// members WinGuiV5 calls (Outlook/OutlookInteropService.cs, Outlook/OutlookHelpers.cs).
// Outlook is a host program that is not on this machine, so creating its Application object
// fails the way COM does when the class is not registered.
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType
    {
        olMailItem = 0
    }

    public class Application
    {
        public Application()
        {
            // REGDB_E_CLASSNOTREG: Outlook.Application is not registered here.
            throw new COMException("Class not registered (Outlook.Application)", unchecked((int)0x80040154));
        }

        public Explorers Explorers { get; } = new Explorers();

        public NameSpace GetNamespace(string Type) => new NameSpace();

        public MailItem CreateItem(OlItemType ItemType) => new MailItem();

        public void Quit()
        {
        }
    }

    public class NameSpace
    {
        public void Logon(object Profile, object Password, object ShowDialog, object NewSession)
        {
        }
    }

    public class Explorers : IEnumerable
    {
        private readonly List<Explorer> items = new List<Explorer>();

        public int Count => items.Count;

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class Explorer
    {
        public void Display()
        {
        }
    }

    public class MailItem
    {
        public string To { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public Attachments Attachments { get; } = new Attachments();

        public void Display(object Modal = null)
        {
        }
    }

    public class Attachments
    {
        public Attachment Add(object Source) => new Attachment();
    }

    public class Attachment
    {
    }
}
