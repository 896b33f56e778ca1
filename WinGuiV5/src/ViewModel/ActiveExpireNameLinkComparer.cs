/*
 * Orders link view models so that links that have not expired come before expired ones. Links with
 * the same expiry state are ordered by file name, using the alphanumeric comparer.
 */
using System.Collections.Generic;
using Zenlavo.AsyncCore.ManagedWrapper;
using Garrimex.Asyncapi.Messages.Daemon.Types;
using WinGuiV5.App.NotificationWindow;

namespace WinGuiV5.ViewModel
{
    public class ActiveExpireNameLinkComparer : IComparer<ILinkViewModel>
    {
        public int Compare(ILinkViewModel x, ILinkViewModel y)
        {
            var xLink = x as LinkViewModel;
            var yLink = y as LinkViewModel;

            // Anything that is not a LinkViewModel, including null, compares as equal to every
            // other item.
            if(xLink == null || yLink == null)
                return 0;

            var nameCompare = Utilities.AlphanumComparatorFast.Compare(xLink.FileName, yLink.FileName);
            if(xLink.IsExpired && yLink.IsExpired)
            {
                return nameCompare;
            }

            if(!xLink.IsExpired && yLink.IsExpired)
            {
                return -1;
            }

            if(xLink.IsExpired && !yLink.IsExpired)
            {
                return 1;
            }

            return nameCompare;
        }
    }
}
