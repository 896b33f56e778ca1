/*
 * Holds a named pipe server and a shell communicator together as public fields.
 */
namespace WinGuiV5.NamedPipe
{
    public class PipeHost
    {
        public NamedPipeServer PipeServer;
        public WinGuiV5.ShellCommunicator.ShellCommunicator ShellCommunicator;
    }
}
