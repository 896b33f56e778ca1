/*
 * Abstract response base that adds a URL and a list of file-system paths.
 */
using System.Collections.Generic;

namespace WinGuiV5.ShellCommunicator
{
    public abstract class LinkMessageResponse : MessageResponse
    {
        public string Url { get; set; }
        public List<string> FsPaths { get; set; }
    }
}
