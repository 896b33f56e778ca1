/*
 * Exposes a COM-visible object through which calling script reads the input file, the recipient
 * emails and the signing annotations, and asks for SHA-256 or SHA-1 hashes and random bytes. The
 * script returns its output through the same object. ExportResult decodes Base64 and overwrites
 * the file at the path it was read from. ExportDescriptor stores the descriptor and raises
 * Finished with an empty string, while FinishedWithError raises Finished with the error text.
 * Annotation maps one signing field both to JSON and to the message type.
 */
namespace WinGuiV5.ViewModel.SignRequest
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Runtime.InteropServices;
    using System.Text;
    using Zenlavo.AsyncApi.Messages;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    /// <summary>
    /// AutoDual generates a dual class interface, so late-bound callers can invoke the public
    /// methods by name.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class SignRequestJavascriptBridge
    {
        private readonly string _path;
        private readonly string[] _emails;
        private readonly Annotation[] _annotations;
        private readonly bool _isV2Descriptor;

        public string Descriptor { get; private set; } = "";

        public event EventHandler<string> Finished;

        public SignRequestJavascriptBridge(string path, string[] emails, Annotation[] annotations)
        {
            _path = path;
            _emails = emails;
            _annotations = annotations;
            // This constructor always sets the flag to true, and GetIsV2Descriptor only reports
            // it.
            _isV2Descriptor = true;
        }

        public byte[] GetInputFile()
        {
            return File.ReadAllBytes(_path);
        }

        public string[] GetInputEmails()
        {
            return _emails;
        }

        /// <summary>
        /// Hashes the UTF-8 bytes of the string, so the 32-byte digest matches hashing the same
        /// text encoded as UTF-8 anywhere else.
        /// </summary>
        public byte[] CalculateSha256(string data)
        {
            using (var hasher = SHA256.Create())
            {
                return hasher.ComputeHash(Encoding.UTF8.GetBytes(data));
            }
        }

        /// <summary>
        /// Same UTF-8 encoding as CalculateSha256, but the digest is 20 bytes.
        /// </summary>
        public byte[] CalculateSha1(string data)
        {
            using (var hasher = SHA1.Create())
            {
                return hasher.ComputeHash(Encoding.UTF8.GetBytes(data));
            }
        }

        public void ExportResult(string result)
        {
            // FromBase64String runs before WriteAllBytes, so invalid Base64 throws FormatException
            // and the file is left untouched.
            File.WriteAllBytes(_path, Convert.FromBase64String(result));
        }

        public void ExportDescriptor(string result)
        {
            // Descriptor is assigned before the event fires, so handlers can read it.
            Descriptor = result;
            Finished?.Invoke(this, string.Empty);
        }

        public byte[] GenerateRandomBytes(int length)
        {
            var arr = new byte[length];
            // A length of zero returns an empty array, and a negative length throws when the array
            // is allocated.
            RandomNumberGenerator.Create().GetBytes(arr);
            return arr;
        }

        public bool GetIsV2Descriptor()
        {
            return _isV2Descriptor;
        }

        public string[] GetEsignAnnotations()
        {
            // Each annotation is serialized separately with its JsonProperty names, and Type is
            // written as its enum name, so the caller gets one JSON object string per annotation.
            return _annotations.Select<Annotation, string>(JsonConvert.SerializeObject).ToArray();
        }

        public void FinishedWithError(string error)
        {
            Finished?.Invoke(this, error);
        }
    }

    public class Annotation
    {
        [JsonProperty("x")]
        public uint X;

        [JsonProperty("y")]
        public uint Y;

        [JsonProperty("width")]
        public uint Width;

        [JsonProperty("height")]
        public uint Height;

        [JsonProperty("pageNumber")]
        public uint PageNumber;

        [JsonProperty("recipientEmail")]
        public string RecipientEmail;

        [JsonProperty("type")]
        [JsonConverter(typeof(StringEnumConverter))]
        public DocumentSigningField.Types.Type Type;

        [JsonProperty("isOptional")]
        public bool IsOptional;

        /// <summary>
        /// Copies every field except RecipientEmail.
        /// </summary>
        public DocumentSigningField ToDocumentSigningField()
        {
            return new DocumentSigningField
            {
                X = X,
                Y = Y,
                Width = Width,
                Height = Height,
                PageNumber = PageNumber,
                IsOptional = IsOptional,
                Type = Type
            };
        }
    }

}
