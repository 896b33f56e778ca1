/*
 * Common bases for shell-communicator requests and responses. Each instance gets a fresh GUID
 * MessageId and records its runtime class name in TypeName, and the Type property looks that name
 * up in a reflection map kept per base.
 */
using System;
using System.Collections.Generic;
using WinGuiV5.Utilities.CollectionExtensions;
using System.Linq;

namespace WinGuiV5.ShellCommunicator
{
    internal class MessageRequestBase : MessageRequest
    {
        public System.Type Type => Types.GetOrNull(this.TypeName);
        public string MessageId { get; set; } = Guid.NewGuid().ToString();
        public string TypeName { get; set; }

        /// <summary>
        /// Built once, when the class is initialized, from every subclass in this assembly, keyed
        /// by simple name. If two subclasses share a name, ToDictionary throws and the type
        /// initializer fails. The base is not a subclass of itself, so its own name is not in the
        /// map.
        /// </summary>
        private static Dictionary<string, Type> Types = typeof(MessageRequestBase).Assembly.GetTypes()
            .Where(a => a.IsSubclassOf(typeof(MessageRequestBase)))
            .ToDictionary(a => a.Name, a => a);

        public MessageRequestBase()
        {
            // Uses the runtime type, so a DecodeEncryptedEmailRequest records its own name rather
            // than the base's.
            this.TypeName = this.GetType().Name;
        }

        public override void Deserialize(string obj)
        {
        }
    }

    internal class MessageResponseBase : MessageResponse
    {
        public System.Type Type => Types.GetOrNull(this.TypeName);
        public string MessageId { get; set; } = Guid.NewGuid().ToString();
        public string TypeName { get; set; }

        private static Dictionary<string, Type> Types = typeof(MessageResponseBase).Assembly.GetTypes()
            .Where(a => a.IsSubclassOf(typeof(MessageResponseBase)))
            .ToDictionary(a => a.Name, a => a);

        public MessageResponseBase()
        {
            this.TypeName = this.GetType().Name;
        }

        public override void Deserialize(string obj)
        {
        }
    }
}
