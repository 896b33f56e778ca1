/*
 * Declares async access to the Outlook Interop Application object, and a call that composes a new
 * email from attachment paths, a recipient, a subject and a body.
 */
using System.Threading.Tasks;
using Microsoft.Office.Interop.Outlook;

namespace WinGuiV5.Outlook
{
    public interface IOutlookInteropService
    {
        Task<Application> GetOutlookApplicationObjectAsync();

        Task SendNewEmailWithAttachmentsAsync(string[] attachments, string to, string subject, string body);
    }
}
