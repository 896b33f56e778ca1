/*
 * Base types for shell messages: each request serializes itself to JSON with Newtonsoft,
 * subclasses supply Deserialize, and responses add success and error fields.
 */
using Newtonsoft.Json;
using WinGuiV5.Utilities;

namespace WinGuiV5.ShellCommunicator
{
    public abstract class MessageRequest
    {
        public abstract void Deserialize(string obj);
        
        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }
    }

    public abstract class MessageResponse: MessageRequest
    {
        public bool Success { get; set; }
        public string ErrorTitle { get; set; }
        public string ErrorMessage { get; set; }
    }
}
