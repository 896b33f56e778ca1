/*
 * Writes embedded resources out to a Resources folder beside the executing assembly, and loads
 * vector icons from XAML resource dictionaries.
 */
using System;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;

namespace WinGuiV5.Utilities
{
    public static class ResourceUtils
    {
        /// <summary>
        /// Copies a resource from the "Zenlavo.g" set to a Resources folder beside the executable,
        /// overwriting any existing file. Returns the file path, or null if the resource is missing
        /// or copying fails.
        /// </summary>
        public static async Task<string> PrepareResourceAsync(string resourceName)
        {
            string currentDir = MyPath.GetContainingDirectoryName(Assembly.GetExecutingAssembly().Location, true);
            string resourcesDir = MyPath.Combine(true, currentDir, "Resources");
            // A null resourceName yields the bare directory path here, but ToLower below then
            // throws inside the try, so the call logs the error and returns null.
            string resourceFileName = MyPath.Combine(true, resourcesDir, resourceName ?? "");

            return await Task.Run(async () =>
            {
                // The folder is created outside the try. A failure there faults the returned task
                // instead of being logged.
                Directory.CreateDirectory(resourcesDir);

                try
                {
                    var resMgr = new ResourceManager("Zenlavo.g", Assembly.GetExecutingAssembly());
                    // The lookup key is "resources/" plus the lowercased name. Streams longer than
                    // Int32.MaxValue are refused because ReadBytes takes an int count.
                    if (!(resMgr.GetObject($"resources/{resourceName.ToLower()}") is Stream stream) || stream.Length > Int32.MaxValue)
                    {
                        return null;
                    }

                    using (var reader = new BinaryReader(stream))
                    {
                        var packBytes = reader.ReadBytes((int)stream.Length);
                        File.WriteAllBytes(resourceFileName, packBytes);
                    }
                    return resourceFileName;
                }
                catch (Exception e)
                {
                    await App.Current.Logger.LogErrorAsync("Failed to open resource", e);
                }

                return null;
            });
        }

        public static DrawingImage GetIconResource(string resourceDictionary, string key)
            => new ResourceDictionary() { Source = new Uri($"view/icons/{resourceDictionary}.xaml", UriKind.RelativeOrAbsolute) }[key] as DrawingImage;
    }
}
