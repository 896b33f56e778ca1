/*
 * Immutable entry for one item in a manual email notification: its link, name, tresor name, and
 * whether it is a folder, as read by EmailModel's body builder.
 */
namespace WinGuiV5.Model.ShareModels
{
    public class ManualEmailNotificationHolder {
    	internal readonly string Url;
		internal readonly string TresorName;
		internal readonly string Name;
		internal readonly bool IsDirectory;

	

	public ManualEmailNotificationHolder(string url, string name, string tresorName, bool isDirectory)
    {
        Url = url;
        TresorName = tresorName;
        IsDirectory = isDirectory;
        Name = name;
    }
}
}
