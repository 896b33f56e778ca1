/*
 * Declares a stream wrapper with a default text encoding and an awaitable send that returns a
 * bool; quiet defaults to false.
 */
using System.IO;
using System.Text;
using System.Threading.Tasks;


namespace WinGuiV5.NamedPipe
{
    public interface IMessageStream
    {
        Encoding DefaultEncoding { get; }
        Stream Stream { get; }
        Task<bool> SendMessageAsync(string message, bool quiet = false);
    }
}
