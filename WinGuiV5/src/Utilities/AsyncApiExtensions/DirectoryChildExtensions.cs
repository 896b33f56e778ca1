/*
 * Copies the name and the directory, locally-invalid and trash flags of a DirectoryChild into a
 * new RelPathInfo; other RelPathInfo properties keep their defaults.
 */
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.Utilities.AsyncApiExtensions
{
    public static class DirectoryChildExtensions
    {
        public static RelPathInfo ToRelPathInfo(this DirectoryChild directoryChild) =>
            new RelPathInfo
            {
                Name = directoryChild.Name,
                IsDirectory = directoryChild.IsDirectory,
                IsLocallyInvalid = directoryChild.IsLocallyInvalid,
                IsTrash = directoryChild.IsTrash
            };
    }
}
