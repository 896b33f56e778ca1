/*
 * Declares a named pipe server that can be restarted, given a reason string.
 */
namespace WinGuiV5.NamedPipe
{
    public interface INamedPipeServer
    {
        void Restart(string reason);
    }
}
