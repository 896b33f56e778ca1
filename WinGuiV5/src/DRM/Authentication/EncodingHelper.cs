using System.Text;

namespace WinGuiV5.DRM.Authentication
{
    /// <summary>
    /// The byte-preserving text encoding of requests and responses: ISO-8859-1 maps each byte to
    /// one char, so UrlParams' AsString and AsBytes give back the same bytes.
    /// </summary>
    public static class EncodingHelper
    {
        private static readonly Encoding Encoding = Encoding.GetEncoding(28591);

        public static string GetString(byte[] bytes)
        {
            return Encoding.GetString(bytes);
        }

        public static byte[] GetBytes(string text)
        {
            return Encoding.GetBytes(text);
        }
    }
}
