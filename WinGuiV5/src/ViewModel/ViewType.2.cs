namespace WinGuiV5.ViewModel
{
    /// <summary> Used by <see cref="AppState"/> to select which content view
    /// should be displayed.</summary>
    /// <seealso cref="AppState"/>
    //number xml serialized, don't change!
    public enum ViewType
    {
        /// <summary>
        /// Settings has no explicit number and takes 3 from MyAccount = 2, so inserting a member
        /// before it changes the stored value.
        /// </summary>
        EncryptedLinks = 0,
        Contacts = 1,
        MyAccount = 2,
        Settings
    }
}
