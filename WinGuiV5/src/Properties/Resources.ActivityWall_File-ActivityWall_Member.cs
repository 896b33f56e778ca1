/*
 * Exposes activity-wall text entries as static string properties. Each property passes its own
 * name as the key to the class's ResourceManager, together with resourceCulture, and returns the
 * string that lookup yields. The getters are expression-bodied and keep no cache, so every read
 * repeats the lookup and reflects the culture in force at that moment. A string that a caller
 * stores keeps the language it had when it was read. Names group into stems such as File_Edited
 * with suffix variants like _You, _Unresolved, _ViaLink, _WithFolder, _TargetYou and _v2, and
 * nothing here chooses among them. IsSimpleView is process-wide static state on the class, but
 * none of these getters read it.
 */
namespace WinGuiV5.Properties;

public partial class Resources
{
	/// <summary>
	/// Whether the simple (A/B test) view is on; set by AbTestService.
	/// </summary>
	public static bool IsSimpleView { get; set; }

	/// <summary>
	/// The string literal is the resource key and must match the resource entry's name character
	/// for character. The compiler does not check it against the property name. If no resource set
	/// holds the key, GetString returns null rather than throwing, so a mismatched name reaches
	/// callers as a null string instead of an error.
	/// </summary>
	public static string ActivityWall_File_Deleted_Unresolved_You => ResourceManager.GetString("ActivityWall_File_Deleted_Unresolved_You", resourceCulture);

	/// <summary>
	/// If resourceCulture is null, the lookup uses the current thread's UI culture. When the chosen
	/// culture has no entry for this key, the resource manager falls back through parent cultures
	/// to the neutral resources. A partly translated language therefore still returns text for
	/// every key the neutral set holds.
	/// </summary>
	public static string ActivityWall_File_Deleted_You => ResourceManager.GetString("ActivityWall_File_Deleted_You", resourceCulture);

	/// <summary>
	/// File_Edited has three suffixes that combine freely: _Unresolved, _You and _ViaLink, each
	/// present or absent. That gives 2 × 2 × 2 = 8 keys, which are exactly the eight getters from
	/// here through File_Edited_You_ViaLink. Each combination is its own resource entry, so a new
	/// combination needs both a getter and a matching entry.
	/// </summary>
	public static string ActivityWall_File_Edited => ResourceManager.GetString("ActivityWall_File_Edited", resourceCulture);

	public static string ActivityWall_File_Edited_Unresolved => ResourceManager.GetString("ActivityWall_File_Edited_Unresolved", resourceCulture);

	public static string ActivityWall_File_Edited_Unresolved_ViaLink => ResourceManager.GetString("ActivityWall_File_Edited_Unresolved_ViaLink", resourceCulture);

	public static string ActivityWall_File_Edited_Unresolved_You => ResourceManager.GetString("ActivityWall_File_Edited_Unresolved_You", resourceCulture);

	public static string ActivityWall_File_Edited_Unresolved_You_ViaLink => ResourceManager.GetString("ActivityWall_File_Edited_Unresolved_You_ViaLink", resourceCulture);

	public static string ActivityWall_File_Edited_ViaLink => ResourceManager.GetString("ActivityWall_File_Edited_ViaLink", resourceCulture);

	public static string ActivityWall_File_Edited_You => ResourceManager.GetString("ActivityWall_File_Edited_You", resourceCulture);

	public static string ActivityWall_File_Edited_You_ViaLink => ResourceManager.GetString("ActivityWall_File_Edited_You_ViaLink", resourceCulture);

	/// <summary>
	/// FileAccept has eight keys but not a full product of its suffixes. _Uploader and
	/// _UnverifiedUploader appear only on the plain and _You forms, for example
	/// FileAccept_You_Uploader. _Unresolved appears only alone or together with _You.
	/// </summary>
	public static string ActivityWall_File_FileAccept => ResourceManager.GetString("ActivityWall_File_FileAccept", resourceCulture);

	public static string ActivityWall_File_FileAccept_Unresolved => ResourceManager.GetString("ActivityWall_File_FileAccept_Unresolved", resourceCulture);

	public static string ActivityWall_File_FileAccept_Unresolved_You => ResourceManager.GetString("ActivityWall_File_FileAccept_Unresolved_You", resourceCulture);

	public static string ActivityWall_File_FileAccept_UnverifiedUploader => ResourceManager.GetString("ActivityWall_File_FileAccept_UnverifiedUploader", resourceCulture);

	public static string ActivityWall_File_FileAccept_Uploader => ResourceManager.GetString("ActivityWall_File_FileAccept_Uploader", resourceCulture);

	public static string ActivityWall_File_FileAccept_You => ResourceManager.GetString("ActivityWall_File_FileAccept_You", resourceCulture);

	public static string ActivityWall_File_FileAccept_You_UnverifiedUploader => ResourceManager.GetString("ActivityWall_File_FileAccept_You_UnverifiedUploader", resourceCulture);

	public static string ActivityWall_File_FileAccept_You_Uploader => ResourceManager.GetString("ActivityWall_File_FileAccept_You_Uploader", resourceCulture);

	/// <summary>
	/// Moved follows the 2 × 2 pattern also used by Renamed and Restored: _Unresolved and _You are
	/// each present or absent, giving four keys such as File_Moved_Unresolved_You.
	/// </summary>
	public static string ActivityWall_File_Moved => ResourceManager.GetString("ActivityWall_File_Moved", resourceCulture);

	public static string ActivityWall_File_Moved_Unresolved => ResourceManager.GetString("ActivityWall_File_Moved_Unresolved", resourceCulture);

	public static string ActivityWall_File_Moved_Unresolved_You => ResourceManager.GetString("ActivityWall_File_Moved_Unresolved_You", resourceCulture);

	public static string ActivityWall_File_Moved_You => ResourceManager.GetString("ActivityWall_File_Moved_You", resourceCulture);

	/// <summary>
	/// The trash keys do not share one stem. MovedToTrash carries the plain, _You and
	/// _Unresolved_You forms, while the lone _Unresolved form further down is keyed under
	/// MoveToTrash. Each name must be used exactly as it stands, since the lookup matches only the
	/// literal key.
	/// </summary>
	public static string ActivityWall_File_MovedToTrash => ResourceManager.GetString("ActivityWall_File_MovedToTrash", resourceCulture);

	public static string ActivityWall_File_MovedToTrash_Unresolved_You => ResourceManager.GetString("ActivityWall_File_MovedToTrash_Unresolved_You", resourceCulture);

	public static string ActivityWall_File_MovedToTrash_You => ResourceManager.GetString("ActivityWall_File_MovedToTrash_You", resourceCulture);

	public static string ActivityWall_File_MoveToTrash_Unresolved => ResourceManager.GetString("ActivityWall_File_MoveToTrash_Unresolved", resourceCulture);

	public static string ActivityWall_File_Renamed => ResourceManager.GetString("ActivityWall_File_Renamed", resourceCulture);

	public static string ActivityWall_File_Renamed_Unresolved => ResourceManager.GetString("ActivityWall_File_Renamed_Unresolved", resourceCulture);

	public static string ActivityWall_File_Renamed_Unresolved_You => ResourceManager.GetString("ActivityWall_File_Renamed_Unresolved_You", resourceCulture);

	public static string ActivityWall_File_Renamed_You => ResourceManager.GetString("ActivityWall_File_Renamed_You", resourceCulture);

	public static string ActivityWall_File_Restored => ResourceManager.GetString("ActivityWall_File_Restored", resourceCulture);

	public static string ActivityWall_File_Restored_Unresolved => ResourceManager.GetString("ActivityWall_File_Restored_Unresolved", resourceCulture);

	public static string ActivityWall_File_Restored_Unresolved_You => ResourceManager.GetString("ActivityWall_File_Restored_Unresolved_You", resourceCulture);

	public static string ActivityWall_File_Restored_You => ResourceManager.GetString("ActivityWall_File_Restored_You", resourceCulture);

	/// <summary>
	/// RestoredFromTrash_You and the RestoreFromTrash keys that follow also use two different
	/// stems. Each getter reads only its own entry, so editing the text of one does not change the
	/// others.
	/// </summary>
	public static string ActivityWall_File_RestoredFromTrash_You => ResourceManager.GetString("ActivityWall_File_RestoredFromTrash_You", resourceCulture);

	public static string ActivityWall_File_RestoreFromTrash => ResourceManager.GetString("ActivityWall_File_RestoreFromTrash", resourceCulture);

	public static string ActivityWall_File_RestoreFromTrash_Unresolved => ResourceManager.GetString("ActivityWall_File_RestoreFromTrash_Unresolved", resourceCulture);

	public static string ActivityWall_File_RestoreFromTrash_Unresolved_You => ResourceManager.GetString("ActivityWall_File_RestoreFromTrash_Unresolved_You", resourceCulture);

	/// <summary>
	/// File_Uploader and File_UnverifiedUploader are standalone entries, separate from the
	/// FileAccept uploader keys above. Changing one entry's text leaves the others as they are.
	/// </summary>
	public static string ActivityWall_File_UnverifiedUploader => ResourceManager.GetString("ActivityWall_File_UnverifiedUploader", resourceCulture);

	public static string ActivityWall_File_Uploader => ResourceManager.GetString("ActivityWall_File_Uploader", resourceCulture);

	/// <summary>
	/// FileRequest repeats the 2 × 2 _Unresolved/_You pattern for Create, Modify and Revoke, so
	/// these three verbs account for 3 × 4 = 12 getters.
	/// </summary>
	public static string ActivityWall_FileRequest_Create => ResourceManager.GetString("ActivityWall_FileRequest_Create", resourceCulture);

	public static string ActivityWall_FileRequest_Create_Unresolved => ResourceManager.GetString("ActivityWall_FileRequest_Create_Unresolved", resourceCulture);

	public static string ActivityWall_FileRequest_Create_Unresolved_You => ResourceManager.GetString("ActivityWall_FileRequest_Create_Unresolved_You", resourceCulture);

	public static string ActivityWall_FileRequest_Create_You => ResourceManager.GetString("ActivityWall_FileRequest_Create_You", resourceCulture);

	public static string ActivityWall_FileRequest_Modify => ResourceManager.GetString("ActivityWall_FileRequest_Modify", resourceCulture);

	public static string ActivityWall_FileRequest_Modify_Unresolved => ResourceManager.GetString("ActivityWall_FileRequest_Modify_Unresolved", resourceCulture);

	public static string ActivityWall_FileRequest_Modify_Unresolved_You => ResourceManager.GetString("ActivityWall_FileRequest_Modify_Unresolved_You", resourceCulture);

	public static string ActivityWall_FileRequest_Modify_You => ResourceManager.GetString("ActivityWall_FileRequest_Modify_You", resourceCulture);

	public static string ActivityWall_FileRequest_Revoke => ResourceManager.GetString("ActivityWall_FileRequest_Revoke", resourceCulture);

	public static string ActivityWall_FileRequest_Revoke_Unresolved => ResourceManager.GetString("ActivityWall_FileRequest_Revoke_Unresolved", resourceCulture);

	public static string ActivityWall_FileRequest_Revoke_Unresolved_You => ResourceManager.GetString("ActivityWall_FileRequest_Revoke_Unresolved_You", resourceCulture);

	public static string ActivityWall_FileRequest_Revoke_You => ResourceManager.GetString("ActivityWall_FileRequest_Revoke_You", resourceCulture);

	/// <summary>
	/// The keys from FilesHidden through FilterByType have no suffix variants; each is one entry,
	/// read the same way as the rest.
	/// </summary>
	public static string ActivityWall_FilesHidden => ResourceManager.GetString("ActivityWall_FilesHidden", resourceCulture);

	public static string ActivityWall_Filter_Everyone => ResourceManager.GetString("ActivityWall_Filter_Everyone", resourceCulture);

	public static string ActivityWall_FilterByModifier => ResourceManager.GetString("ActivityWall_FilterByModifier", resourceCulture);

	public static string ActivityWall_FilterByType => ResourceManager.GetString("ActivityWall_FilterByType", resourceCulture);

	/// <summary>
	/// The Group_ keys carry _You but never _Unresolved, and most come in plain/_You pairs.
	/// Files_Edited also adds _ViaLink to both forms, giving four keys for that verb.
	/// </summary>
	public static string ActivityWall_Group_Files_Added => ResourceManager.GetString("ActivityWall_Group_Files_Added", resourceCulture);

	public static string ActivityWall_Group_Files_Added_You => ResourceManager.GetString("ActivityWall_Group_Files_Added_You", resourceCulture);

	public static string ActivityWall_Group_Files_Copied => ResourceManager.GetString("ActivityWall_Group_Files_Copied", resourceCulture);

	public static string ActivityWall_Group_Files_Copied_You => ResourceManager.GetString("ActivityWall_Group_Files_Copied_You", resourceCulture);

	public static string ActivityWall_Group_Files_Deleted => ResourceManager.GetString("ActivityWall_Group_Files_Deleted", resourceCulture);

	public static string ActivityWall_Group_Files_Deleted_You => ResourceManager.GetString("ActivityWall_Group_Files_Deleted_You", resourceCulture);

	public static string ActivityWall_Group_Files_Edited => ResourceManager.GetString("ActivityWall_Group_Files_Edited", resourceCulture);

	public static string ActivityWall_Group_Files_Edited_ViaLink => ResourceManager.GetString("ActivityWall_Group_Files_Edited_ViaLink", resourceCulture);

	public static string ActivityWall_Group_Files_Edited_You => ResourceManager.GetString("ActivityWall_Group_Files_Edited_You", resourceCulture);

	public static string ActivityWall_Group_Files_Edited_You_ViaLink => ResourceManager.GetString("ActivityWall_Group_Files_Edited_You_ViaLink", resourceCulture);

	public static string ActivityWall_Group_Files_Moved => ResourceManager.GetString("ActivityWall_Group_Files_Moved", resourceCulture);

	public static string ActivityWall_Group_Files_Moved_You => ResourceManager.GetString("ActivityWall_Group_Files_Moved_You", resourceCulture);

	public static string ActivityWall_Group_Files_MovedToTrash => ResourceManager.GetString("ActivityWall_Group_Files_MovedToTrash", resourceCulture);

	public static string ActivityWall_Group_Files_MovedToTrash_You => ResourceManager.GetString("ActivityWall_Group_Files_MovedToTrash_You", resourceCulture);

	public static string ActivityWall_Group_Files_Renamed => ResourceManager.GetString("ActivityWall_Group_Files_Renamed", resourceCulture);

	public static string ActivityWall_Group_Files_Renamed_You => ResourceManager.GetString("ActivityWall_Group_Files_Renamed_You", resourceCulture);

	public static string ActivityWall_Group_Files_Restored => ResourceManager.GetString("ActivityWall_Group_Files_Restored", resourceCulture);

	public static string ActivityWall_Group_Files_Restored_You => ResourceManager.GetString("ActivityWall_Group_Files_Restored_You", resourceCulture);

	public static string ActivityWall_Group_Files_RestoredFromTrash => ResourceManager.GetString("ActivityWall_Group_Files_RestoredFromTrash", resourceCulture);

	public static string ActivityWall_Group_Files_RestoredFromTrash_You => ResourceManager.GetString("ActivityWall_Group_Files_RestoredFromTrash_You", resourceCulture);

	/// <summary>
	/// Group_FilRequest is the literal stem the resource entries must carry. Only Accept has both a
	/// plain and a _You form; Create, Modify and Revoke appear with _You alone.
	/// </summary>
	public static string ActivityWall_Group_FilRequest_Accept => ResourceManager.GetString("ActivityWall_Group_FilRequest_Accept", resourceCulture);

	public static string ActivityWall_Group_FilRequest_Accept_You => ResourceManager.GetString("ActivityWall_Group_FilRequest_Accept_You", resourceCulture);

	public static string ActivityWall_Group_FilRequest_Create_You => ResourceManager.GetString("ActivityWall_Group_FilRequest_Create_You", resourceCulture);

	public static string ActivityWall_Group_FilRequest_Modify_You => ResourceManager.GetString("ActivityWall_Group_FilRequest_Modify_You", resourceCulture);

	public static string ActivityWall_Group_FilRequest_Revoke_You => ResourceManager.GetString("ActivityWall_Group_FilRequest_Revoke_You", resourceCulture);

	/// <summary>
	/// The group invitation keys use a singular stem for InvitationLink_Created_v2 and the plural
	/// InvitationLinks for the rest. Accepted exists both with and without _v2. The v2 and
	/// unversioned keys are separate entries, so each version's text is edited on its own.
	/// </summary>
	public static string ActivityWall_Group_InvitationLink_Created_v2 => ResourceManager.GetString("ActivityWall_Group_InvitationLink_Created_v2", resourceCulture);

	public static string ActivityWall_Group_InvitationLink_Created_v2_You => ResourceManager.GetString("ActivityWall_Group_InvitationLink_Created_v2_You", resourceCulture);

	public static string ActivityWall_Group_InvitationLinks_Accepted => ResourceManager.GetString("ActivityWall_Group_InvitationLinks_Accepted", resourceCulture);

	public static string ActivityWall_Group_InvitationLinks_Accepted_v2 => ResourceManager.GetString("ActivityWall_Group_InvitationLinks_Accepted_v2", resourceCulture);

	public static string ActivityWall_Group_InvitationLinks_Created => ResourceManager.GetString("ActivityWall_Group_InvitationLinks_Created", resourceCulture);

	public static string ActivityWall_Group_InvitationLinks_Created_You => ResourceManager.GetString("ActivityWall_Group_InvitationLinks_Created_You", resourceCulture);

	public static string ActivityWall_Group_InvitationLinks_Modified => ResourceManager.GetString("ActivityWall_Group_InvitationLinks_Modified", resourceCulture);

	public static string ActivityWall_Group_InvitationLinks_Modified_You => ResourceManager.GetString("ActivityWall_Group_InvitationLinks_Modified_You", resourceCulture);

	public static string ActivityWall_Group_InvitationLinks_Revoked => ResourceManager.GetString("ActivityWall_Group_InvitationLinks_Revoked", resourceCulture);

	public static string ActivityWall_Group_InvitationLinks_Revoked_You => ResourceManager.GetString("ActivityWall_Group_InvitationLinks_Revoked_You", resourceCulture);

	/// <summary>
	/// Group_Links mostly pairs plain and _You forms. The exceptions are Links_Removed, which
	/// appears only with _You, and Links_Revoked, which appears only without it.
	/// </summary>
	public static string ActivityWall_Group_Links_Created => ResourceManager.GetString("ActivityWall_Group_Links_Created", resourceCulture);

	public static string ActivityWall_Group_Links_Created_You => ResourceManager.GetString("ActivityWall_Group_Links_Created_You", resourceCulture);

	public static string ActivityWall_Group_Links_Downloaded => ResourceManager.GetString("ActivityWall_Group_Links_Downloaded", resourceCulture);

	public static string ActivityWall_Group_Links_Downloaded_You => ResourceManager.GetString("ActivityWall_Group_Links_Downloaded_You", resourceCulture);

	public static string ActivityWall_Group_Links_Extended => ResourceManager.GetString("ActivityWall_Group_Links_Extended", resourceCulture);

	public static string ActivityWall_Group_Links_Extended_You => ResourceManager.GetString("ActivityWall_Group_Links_Extended_You", resourceCulture);

	public static string ActivityWall_Group_Links_Removed_You => ResourceManager.GetString("ActivityWall_Group_Links_Removed_You", resourceCulture);

	public static string ActivityWall_Group_Links_Revoked => ResourceManager.GetString("ActivityWall_Group_Links_Revoked", resourceCulture);

	/// <summary>
	/// Among the Group_Members keys, only Invited and Removed have a _You form. Left exists both
	/// unversioned and as _v2.
	/// </summary>
	public static string ActivityWall_Group_Members_Declined => ResourceManager.GetString("ActivityWall_Group_Members_Declined", resourceCulture);

	public static string ActivityWall_Group_Members_Invited => ResourceManager.GetString("ActivityWall_Group_Members_Invited", resourceCulture);

	public static string ActivityWall_Group_Members_Invited_You => ResourceManager.GetString("ActivityWall_Group_Members_Invited_You", resourceCulture);

	public static string ActivityWall_Group_Members_Joined => ResourceManager.GetString("ActivityWall_Group_Members_Joined", resourceCulture);

	public static string ActivityWall_Group_Members_Left => ResourceManager.GetString("ActivityWall_Group_Members_Left", resourceCulture);

	public static string ActivityWall_Group_Members_Left_v2 => ResourceManager.GetString("ActivityWall_Group_Members_Left_v2", resourceCulture);

	public static string ActivityWall_Group_Members_PermissionChanged => ResourceManager.GetString("ActivityWall_Group_Members_PermissionChanged", resourceCulture);

	public static string ActivityWall_Group_Members_Removed => ResourceManager.GetString("ActivityWall_Group_Members_Removed", resourceCulture);

	public static string ActivityWall_Group_Members_Removed_You => ResourceManager.GetString("ActivityWall_Group_Members_Removed_You", resourceCulture);

	/// <summary>
	/// Header_Activity and Header_Versions are plain labels with no variants, read through the same
	/// per-access lookup.
	/// </summary>
	public static string ActivityWall_Header_Activity => ResourceManager.GetString("ActivityWall_Header_Activity", resourceCulture);

	public static string ActivityWall_Header_Versions => ResourceManager.GetString("ActivityWall_Header_Versions", resourceCulture);

	/// <summary>
	/// InvitationLink_Created_v2 has three actor forms (plain, _You and _TargetYou), each with and
	/// without _WithFolder, giving 3 × 2 = 6 keys. Member_Invited below follows the same layout.
	/// </summary>
	public static string ActivityWall_InvitationLink_Created_v2 => ResourceManager.GetString("ActivityWall_InvitationLink_Created_v2", resourceCulture);

	public static string ActivityWall_InvitationLink_Created_v2_TargetYou => ResourceManager.GetString("ActivityWall_InvitationLink_Created_v2_TargetYou", resourceCulture);

	public static string ActivityWall_InvitationLink_Created_v2_TargetYou_WithFolder => ResourceManager.GetString("ActivityWall_InvitationLink_Created_v2_TargetYou_WithFolder", resourceCulture);

	public static string ActivityWall_InvitationLink_Created_v2_WithFolder => ResourceManager.GetString("ActivityWall_InvitationLink_Created_v2_WithFolder", resourceCulture);

	public static string ActivityWall_InvitationLink_Created_v2_You => ResourceManager.GetString("ActivityWall_InvitationLink_Created_v2_You", resourceCulture);

	public static string ActivityWall_InvitationLink_Created_v2_You_WithFolder => ResourceManager.GetString("ActivityWall_InvitationLink_Created_v2_You_WithFolder", resourceCulture);

	/// <summary>
	/// InvitationLinkAccepted exists as an unversioned pair (plain and _You) and as a v2 set of
	/// four combining _You with _WithFolder, six keys in all. The two versions share no entry.
	/// </summary>
	public static string ActivityWall_InvitationLinkAccepted => ResourceManager.GetString("ActivityWall_InvitationLinkAccepted", resourceCulture);

	public static string ActivityWall_InvitationLinkAccepted_v2 => ResourceManager.GetString("ActivityWall_InvitationLinkAccepted_v2", resourceCulture);

	public static string ActivityWall_InvitationLinkAccepted_v2_WithFolder => ResourceManager.GetString("ActivityWall_InvitationLinkAccepted_v2_WithFolder", resourceCulture);

	public static string ActivityWall_InvitationLinkAccepted_v2_You => ResourceManager.GetString("ActivityWall_InvitationLinkAccepted_v2_You", resourceCulture);

	public static string ActivityWall_InvitationLinkAccepted_v2_You_WithFolder => ResourceManager.GetString("ActivityWall_InvitationLinkAccepted_v2_You_WithFolder", resourceCulture);

	public static string ActivityWall_InvitationLinkAccepted_You => ResourceManager.GetString("ActivityWall_InvitationLinkAccepted_You", resourceCulture);

	/// <summary>
	/// The unsuffixed stems InvitationLinkCreated, InvitationLinkInvited, InvitationLinkModified
	/// and InvitationLinkRevoke are keys distinct from the underscored InvitationLink_Created_v2
	/// family above. Text stored under one never appears under the other.
	/// </summary>
	public static string ActivityWall_InvitationLinkCreated => ResourceManager.GetString("ActivityWall_InvitationLinkCreated", resourceCulture);

	public static string ActivityWall_InvitationLinkInvited => ResourceManager.GetString("ActivityWall_InvitationLinkInvited", resourceCulture);

	public static string ActivityWall_InvitationLinkInvited_You => ResourceManager.GetString("ActivityWall_InvitationLinkInvited_You", resourceCulture);

	public static string ActivityWall_InvitationLinkModified => ResourceManager.GetString("ActivityWall_InvitationLinkModified", resourceCulture);

	public static string ActivityWall_InvitationLinkModified_You => ResourceManager.GetString("ActivityWall_InvitationLinkModified_You", resourceCulture);

	public static string ActivityWall_InvitationLinkMoreInvited => ResourceManager.GetString("ActivityWall_InvitationLinkMoreInvited", resourceCulture);

	public static string ActivityWall_InvitationLinkRevoke => ResourceManager.GetString("ActivityWall_InvitationLinkRevoke", resourceCulture);

	public static string ActivityWall_InvitationLinkRevoke_You => ResourceManager.GetString("ActivityWall_InvitationLinkRevoke_You", resourceCulture);

	/// <summary>
	/// LastMonth, LastWeek, LastYear and LimitReached are single entries with no variants.
	/// </summary>
	public static string ActivityWall_LastMonth => ResourceManager.GetString("ActivityWall_LastMonth", resourceCulture);

	public static string ActivityWall_LastWeek => ResourceManager.GetString("ActivityWall_LastWeek", resourceCulture);

	public static string ActivityWall_LastYear => ResourceManager.GetString("ActivityWall_LastYear", resourceCulture);

	public static string ActivityWall_LimitReached => ResourceManager.GetString("ActivityWall_LimitReached", resourceCulture);

	/// <summary>
	/// The Link_ keys apply the 2 × 2 _Unresolved/_You pattern to Created, Downloaded, Modified and
	/// Revoked, giving 4 × 4 = 16 getters.
	/// </summary>
	public static string ActivityWall_Link_Created => ResourceManager.GetString("ActivityWall_Link_Created", resourceCulture);

	public static string ActivityWall_Link_Created_Unresolved => ResourceManager.GetString("ActivityWall_Link_Created_Unresolved", resourceCulture);

	public static string ActivityWall_Link_Created_Unresolved_You => ResourceManager.GetString("ActivityWall_Link_Created_Unresolved_You", resourceCulture);

	public static string ActivityWall_Link_Created_You => ResourceManager.GetString("ActivityWall_Link_Created_You", resourceCulture);

	public static string ActivityWall_Link_Downloaded => ResourceManager.GetString("ActivityWall_Link_Downloaded", resourceCulture);

	public static string ActivityWall_Link_Downloaded_Unresolved => ResourceManager.GetString("ActivityWall_Link_Downloaded_Unresolved", resourceCulture);

	public static string ActivityWall_Link_Downloaded_Unresolved_You => ResourceManager.GetString("ActivityWall_Link_Downloaded_Unresolved_You", resourceCulture);

	public static string ActivityWall_Link_Downloaded_You => ResourceManager.GetString("ActivityWall_Link_Downloaded_You", resourceCulture);

	public static string ActivityWall_Link_Modified => ResourceManager.GetString("ActivityWall_Link_Modified", resourceCulture);

	public static string ActivityWall_Link_Modified_Unresolved => ResourceManager.GetString("ActivityWall_Link_Modified_Unresolved", resourceCulture);

	public static string ActivityWall_Link_Modified_Unresolved_You => ResourceManager.GetString("ActivityWall_Link_Modified_Unresolved_You", resourceCulture);

	public static string ActivityWall_Link_Modified_You => ResourceManager.GetString("ActivityWall_Link_Modified_You", resourceCulture);

	public static string ActivityWall_Link_Revoked => ResourceManager.GetString("ActivityWall_Link_Revoked", resourceCulture);

	public static string ActivityWall_Link_Revoked_Unresolved => ResourceManager.GetString("ActivityWall_Link_Revoked_Unresolved", resourceCulture);

	public static string ActivityWall_Link_Revoked_Unresolved_You => ResourceManager.GetString("ActivityWall_Link_Revoked_Unresolved_You", resourceCulture);

	public static string ActivityWall_Link_Revoked_You => ResourceManager.GetString("ActivityWall_Link_Revoked_You", resourceCulture);

	/// <summary>
	/// LinkCreated, LinkDownloaded, LinkModified and LinkRevoked differ from the Link_ keys above
	/// only by lacking the underscore after Link. Each is still a separate entry with its own text.
	/// </summary>
	public static string ActivityWall_LinkCreated => ResourceManager.GetString("ActivityWall_LinkCreated", resourceCulture);

	public static string ActivityWall_LinkDownloaded => ResourceManager.GetString("ActivityWall_LinkDownloaded", resourceCulture);

	public static string ActivityWall_LinkModified => ResourceManager.GetString("ActivityWall_LinkModified", resourceCulture);

	public static string ActivityWall_LinkRevoked => ResourceManager.GetString("ActivityWall_LinkRevoked", resourceCulture);

	/// <summary>
	/// The Loading keys are single entries. ActivityWall_Loading_VerisonsDone is looked up under
	/// exactly that spelling, so the resource entry must carry the same name.
	/// </summary>
	public static string ActivityWall_Loading_Done => ResourceManager.GetString("ActivityWall_Loading_Done", resourceCulture);

	public static string ActivityWall_Loading_Initializing => ResourceManager.GetString("ActivityWall_Loading_Initializing", resourceCulture);

	public static string ActivityWall_Loading_Loading => ResourceManager.GetString("ActivityWall_Loading_Loading", resourceCulture);

	public static string ActivityWall_Loading_VerisonsDone => ResourceManager.GetString("ActivityWall_Loading_VerisonsDone", resourceCulture);

	/// <summary>
	/// Member_ChangedPermission pairs its plain form only with _TargetYou, not with _You.
	/// </summary>
	public static string ActivityWall_Member_ChangedPermission => ResourceManager.GetString("ActivityWall_Member_ChangedPermission", resourceCulture);

	public static string ActivityWall_Member_ChangedPermission_TargetYou => ResourceManager.GetString("ActivityWall_Member_ChangedPermission_TargetYou", resourceCulture);

	/// <summary>
	/// CreatedTheTresor comes as a plain/_You pair. The key is matched literally, like every other
	/// key here.
	/// </summary>
	public static string ActivityWall_Member_CreatedTheTresor => ResourceManager.GetString("ActivityWall_Member_CreatedTheTresor", resourceCulture);

	public static string ActivityWall_Member_CreatedTheTresor_You => ResourceManager.GetString("ActivityWall_Member_CreatedTheTresor_You", resourceCulture);

	/// <summary>
	/// Member_Declined combines _You with _WithFolder, giving 2 × 2 = 4 keys. It has no _TargetYou
	/// form, which Member_Invited adds.
	/// </summary>
	public static string ActivityWall_Member_Declined => ResourceManager.GetString("ActivityWall_Member_Declined", resourceCulture);

	public static string ActivityWall_Member_Declined_WithFolder => ResourceManager.GetString("ActivityWall_Member_Declined_WithFolder", resourceCulture);

	public static string ActivityWall_Member_Declined_You => ResourceManager.GetString("ActivityWall_Member_Declined_You", resourceCulture);

	public static string ActivityWall_Member_Declined_You_WithFolder => ResourceManager.GetString("ActivityWall_Member_Declined_You_WithFolder", resourceCulture);

	/// <summary>
	/// Member_Invited has the same six-key layout as InvitationLink_Created_v2: plain, _You and
	/// _TargetYou, each with and without _WithFolder.
	/// </summary>
	public static string ActivityWall_Member_Invited => ResourceManager.GetString("ActivityWall_Member_Invited", resourceCulture);

	public static string ActivityWall_Member_Invited_TargetYou => ResourceManager.GetString("ActivityWall_Member_Invited_TargetYou", resourceCulture);

	public static string ActivityWall_Member_Invited_TargetYou_WithFolder => ResourceManager.GetString("ActivityWall_Member_Invited_TargetYou_WithFolder", resourceCulture);

	public static string ActivityWall_Member_Invited_WithFolder => ResourceManager.GetString("ActivityWall_Member_Invited_WithFolder", resourceCulture);

	public static string ActivityWall_Member_Invited_You => ResourceManager.GetString("ActivityWall_Member_Invited_You", resourceCulture);

	public static string ActivityWall_Member_Invited_You_WithFolder => ResourceManager.GetString("ActivityWall_Member_Invited_You_WithFolder", resourceCulture);

	/// <summary>
	/// Member_Joined appears as plain, _WithFolder and _You, three keys, with _You paired only with
	/// the plain form.
	/// </summary>
	public static string ActivityWall_Member_Joined => ResourceManager.GetString("ActivityWall_Member_Joined", resourceCulture);

	public static string ActivityWall_Member_Joined_WithFolder => ResourceManager.GetString("ActivityWall_Member_Joined_WithFolder", resourceCulture);

	public static string ActivityWall_Member_Joined_You => ResourceManager.GetString("ActivityWall_Member_Joined_You", resourceCulture);
}
