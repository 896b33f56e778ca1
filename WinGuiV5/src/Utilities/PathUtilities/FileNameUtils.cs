/*
 * Decides whether a relative path names one of the bundled getting-started PDFs by taking its last
 * element and looking it up in a fixed list of localized file names.
 */
using System.Linq;

namespace WinGuiV5.Utilities.PathUtilities
{
  public static class FileNameUtils
  {
    private static readonly string[] _gettingStartedFileNames = new[] {
      @"Erste Schritte mit Zenlavo.pdf",
      @"Zenlavo Getting Started.pdf",
      @"Guia para principiantes.pdf",
      @"Guide de Démarrage.pdf",
      @"Első lépések új felhasználóknak.pdf"
    };

    public static bool IsGettingStartedPdf(string relPath)
    {
      string fileName = RelPathUtils.GetFileName(relPath);
      // The lookup is an exact, case-sensitive match.
      return _gettingStartedFileNames.Contains(fileName);
    }
  }
}
