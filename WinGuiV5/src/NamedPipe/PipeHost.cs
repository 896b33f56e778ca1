/*
 * Holds a named pipe server and the ShellCommunicator tied to it, as two public fields.
 */
using WinGuiV5.ShellCommunicator;

namespace WinGuiV5.NamedPipe
{
    public class PipeHost
    {
        public NamedPipeServer PipeServer;
        public ShellCommunicator.ShellCommunicator ShellCommunicator;
    }
}
