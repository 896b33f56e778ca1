/*
 * Checks whether a relative path names one of the built-in getting-started PDFs by comparing its
 * last segment with a fixed list of localized file names.
 */
using System.Linq;

namespace WinGuiV5.Utilities.PathUtilities
{
    public static class FileNameUtils
    {
        private static readonly string[] _gettingStartedFileNames =
        {
            "Erste Schritte mit Zenlavo.pdf",
            "Zenlavo Getting Started.pdf",
            "Guia para principiantes.pdf",
            "Guide de Démarrage.pdf",
            "Első lépések új felhasználóknak.pdf"
        };

        public static bool IsGettingStartedPdf(string relPath)
        {
            var fileName = RelPathUtils.GetFileName(relPath);
            // The match is exact and case-sensitive, so a renamed or differently cased copy is not
            // recognized.
            return _gettingStartedFileNames.Contains(fileName);
        }
    }
}
