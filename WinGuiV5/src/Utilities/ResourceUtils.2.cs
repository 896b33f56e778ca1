/*
 * Copies a named build resource out of the executing assembly into a Resources folder beside it.
 * It returns the written file's path, or null when the resource is missing, too large, or cannot
 * be read or written. The file work runs on the thread pool and overwrites any earlier copy.
 */
using System.IO;
using System.Reflection;
using System.Resources;
using System.Threading.Tasks;

namespace WinGuiV5.Utilities
{
    public static class ResourceUtils
    {
        public static async Task<string> PrepareResourceAsync(string resourceName)
        {
            var assemblyLocation = MyPath.GetDirectoryName(Assembly.GetExecutingAssembly().Location, true);
            var resourcesDir = MyPath.Combine(true, assemblyLocation, "Resources");
            var resourceFileName = MyPath.Combine(true, resourcesDir, resourceName ?? "");

            return await Task.Run(async () =>
            {

                System.IO.Directory.CreateDirectory(resourcesDir);

                try
                {
                    // here is how we can access build assets at runtime:
                    ResourceManager rm = new ResourceManager("Zenlavo.g", Assembly.GetExecutingAssembly());
                    // The lookup key is the lowercased name under resources/, so the case of the
                    // name passed in does not matter.
                    var stream = rm.GetObject(@"resources/" + resourceName.ToLower()) as Stream; // all resource names are stored in lower case
                    // BinaryReader.ReadBytes takes an int count, so a longer stream cannot be read
                    // in one call.
                    if (stream == null || stream.Length > int.MaxValue)
                        return null;

                    using (var br = new BinaryReader(stream))
                    {
                        var data = br.ReadBytes((int)stream.Length);
                        // overwrite, if exists
                        File.WriteAllBytes(resourceFileName, data);
                    }

                    return resourceFileName;
                }
                catch (System.Exception exception)
                {
                    await App.Current.Logger.LogErrorAsync("Failed to open resource", exception);
                }
                return null;
            });
        }
    }
}
