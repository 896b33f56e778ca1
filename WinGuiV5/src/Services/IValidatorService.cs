namespace WinGuiV5.Services
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using WinGuiV5.Enums;

    /// <summary>
    /// Validator service
    /// </summary>
    public interface IValidatorService
    {
        /// <summary>
        /// Validates folder name or return empty string if it's valid otherwise returns reason.
        /// </summary>
        /// <param name="folderName">Folder name to validate.</param>
        /// <param name="siblings">Sibling names to validate against.</param>
        /// <param name="parentRelPath">The parent relative path.</param>
        /// <returns>Empty string if valid otherwise reason.</returns>
        Task<string> ValidateFolderNameAsync(string folderName, IEnumerable<string> siblings = null, string parentRelPath = null);

        /// <summary>
        /// Validates tresor name.
        /// </summary>
        /// <param name="tresorName">Tresor name to validate.</param>
        /// <returns>Empty string if valid otherwise error message.</returns>
        string ValidateTresorName(string tresorName);

        /// <summary>
        /// Trims name and removes invalid characters and forbidden device names.
        /// </summary>
        /// <param name="pathElement">Path element to fix.</param>
        /// <returns>Fixed path element.</returns>
        string FixPathElementForRename(string pathElement);
    }
}
