/*
 * An immutable text fragment with an optional colour; null keeps the default foreground when
 * rendered.
 */
using System.Windows.Media;

namespace Zenlavo.AsyncCore.ManagedWrapper.Console
{
    internal class Range:IRange
    {
        public string Data { get; }
        public Color? Color { get; }

        public Range(string data, Color? color = null)
        {
            Data = data;
            Color = color;
        }
    }
}
