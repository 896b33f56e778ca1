/*
 * Declares icon lookup: a synchronous small icon by relative path, and an async icon by file name,
 * size and high-DPI flag.
 */
using System.Threading.Tasks;
using System.Windows.Media;
using WinGuiV5.ThirdParty;

namespace WinGuiV5.Services
{
    public interface IIconService
    {
        ImageSource GetSmallIcon(string relPath);
        Task<ImageSource> GetIconAsync(string fileName, IconReader.IconSize iconSize, bool hdpi);
    }
}
