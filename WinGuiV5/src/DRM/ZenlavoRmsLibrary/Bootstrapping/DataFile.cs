/*
 * Keeps one XML-serialized object tied to a file. Construction loads it, Reload rereads it, and
 * Save writes it back. Disposing also saves, so a using block persists whatever Value holds when
 * it ends.
 */
using System;
using System.Xml.Serialization;

namespace WinGuiV5.DRM.ZenlavoRmsLibrary.Bootstrapping
{
    public class DataFile<T> : IDisposable where T: new()
    {
        public string Filename { get; protected set; }
        public T Value { get; set; }

        public DataFile(string fn, bool autoCreate = false)
        {
            Filename = fn;
            Reload();

            // Value is null here when the file is missing or could not be read, since
            // Utils.Deserialize returns the default instead of throwing.
            if (Value == null && autoCreate)
                Value = new T();
        }

        public void Reload()
        {
            Value = Utils.Deserialize<T>(Filename);
        }

        public void Save()
        {
            Utils.Serialize<T>(Filename, Value);
        }

        public void Dispose()
        {
            Save();
        }
    }
}
