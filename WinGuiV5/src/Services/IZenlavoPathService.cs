namespace WinGuiV5.Services
{
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using Zenlavo.AsyncCore.ManagedWrapper;
    using WinGuiV5.Utilities;

    /// <summary>
    /// IZenlavoPathService.
    /// </summary>
    public interface IZenlavoPathService
    {
        /// <summary>
        /// IsCurrentOpeningTresor.
        /// </summary>
        /// <param name="tresorId">tresorId.</param>
        /// <returns>bool.</returns>
        bool IsExecutingZenlavoPathOnTresor(TresorId tresorId);

        /// <summary>
        /// Opens according items.
        /// </summary>
        /// <param name="url">Path.</param>
        /// <returns>Task.</returns>
        Task OpenZenlavoPathAsync(string url);

        /// <summary>
        /// Copies zenlavo path to clipboard.
        /// </summary>
        /// <param name="id">Tresor id.</param>
        /// <param name="relPath">Relative item path.</param>
        /// <param name="isFile">Whether it's a file.</param>
        /// <param name="source">Designates the page from where the dialog was opened.</param>
        Task CopyZenlavoPathAsync(TresorId id, string relPath = "", bool isFile = false, MetricsSource source = MetricsSource.Unknown);

        /// <summary>
        /// Gets ZenlavoPath as an encoded string.
        /// </summary>
        /// <param name="id">Tresor id.</param>
        /// <param name="relPath">Relative item path.</param>
        /// <param name="isFile">Whether it's a file.</param>
        /// <returns>Zenlavo path.</returns>
        string GetZenlavoPath(TresorId id, string relPath = "", bool isFile = false);
    }
}
