/*
 * Request holding one file-system path, which the string constructor fills from JSON.
 */
using Newtonsoft.Json;

namespace WinGuiV5.ShellCommunicator
{
    public class FsPath : MessageRequest
    {
        public string Path;

        public FsPath()
        {
        }

        public FsPath(string serializedObj)
        {
            Deserialize(serializedObj);
        }

        /// <summary>
        /// Sealed because the constructor calls this virtual method. Json.NET builds a separate
        /// instance, and only Path is copied onto this one.
        /// </summary>
        public sealed override void Deserialize(string obj)
        {
            var fsPath = JsonConvert.DeserializeObject<FsPath>(obj);

            Path = fsPath.Path;
        }
    }
}
