using System;
using System.Linq;

namespace WinGuiV5.WebDAV.WebDAV
{
    /// <summary>
    /// A drive path split into its tresor and the path inside it: "/T/a/b" gives TresorName "T"
    /// and RelPath "a/b"; "/T" gives RelPath "" (the tresor's root); "/" gives no tresor.
    /// </summary>
    public class PathParts
    {
        public PathParts(string path)
        {
            var segments = (path ?? string.Empty).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            TresorName = segments.FirstOrDefault();
            RelPath = string.Join("/", segments.Skip(1));
        }

        public string TresorName { get; }

        public string RelPath { get; }
    }
}
