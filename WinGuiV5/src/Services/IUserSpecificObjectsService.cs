namespace WinGuiV5.Services
{
    using System.Collections.Generic;
    using WinGuiV5.Enums;
    using WinGuiV5.Model;
    using WinGuiV5.ZenlavoModel;

    /// <summary>
    /// Collection of user specific objects that needed to be stoped and started when the current user changes.
    /// </summary>
    public interface IUserSpecificObjectsService
    {
        /// <summary>
        /// Gets the user specific objects.
        /// </summary>
        UserSpecificObjects UserSpecificObjects { get; }

        /// <summary>
        /// Initializes the specified user specific objects.
        /// </summary>
        /// <param name="userSpecificObjects">The user specific objects.</param>
        void Initialize(UserSpecificObjects userSpecificObjects);

        /// <summary>
        /// Gets the pending tresor list.
        /// </summary>
        /// <returns>List of pending Tresors.</returns>
        PendingTresorModel[] GetPendingTresorList();
    }
}
