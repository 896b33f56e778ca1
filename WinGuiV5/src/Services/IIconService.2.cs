/*
 * Declares icon lookup: a small icon fetched synchronously by relative path, and an icon fetched
 * asynchronously by file name, size and hdpi flag.
 */
using System.Windows.Media;
using System.Threading.Tasks;
using WinGuiV5.ThirdParty.IconReader;

namespace WinGuiV5.Services
{
    public interface IIconService
    {
        ImageSource GetSmallIcon(string relPath);
        Task<ImageSource> GetIconAsync(string fileName, IconSize iconSize, bool hdpi);
    }
}
