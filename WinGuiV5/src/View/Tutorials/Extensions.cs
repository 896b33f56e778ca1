/*
 * Maps a userspace state to the tutorial's user type, checking owner, then admin, then assigned
 * domain status, and falling back to Individual.
 */
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.View.Tutorials
{
	public static class Extensions
	{
		public static SignRequestTutorial.Types.UserType GetUserType(this UserspaceState userspaceState)
		{
			if (userspaceState.DomainIsOwner)
				return SignRequestTutorial.Types.UserType.Admin;
			if (userspaceState.DomainIsAdmin)
				return SignRequestTutorial.Types.UserType.CoAdmin;
			if (userspaceState.DomainStatus == UserspaceState.Types.DomainStatus.Assigned)
				return SignRequestTutorial.Types.UserType.Assigned;

			return SignRequestTutorial.Types.UserType.Individual;
		}
	}
}
