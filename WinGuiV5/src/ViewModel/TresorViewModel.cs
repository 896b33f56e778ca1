/*
 * Two comparers sort TresorViewModel items and ProtoWrapper<TresorState> items by name, ignoring
 * case under the current culture, so both kinds of list sort the same way.
 */
using System.Collections.Generic;
using Zenlavo.AsyncCore.ManagedWrapper;
using Garrimex.Asyncapi.Messages;

namespace WinGuiV5.ViewModel
{
    public class StrictNameComparer : IComparer<TresorViewModel>
    {
        public int Compare(TresorViewModel x, TresorViewModel y)
        {
            // Both arguments must be non-null; "Alpha" and "alpha" compare as equal, giving zero.
            return string.Compare(x.Name, y.Name, System.StringComparison.CurrentCultureIgnoreCase);
        }
    }

    public class StrictNameProtoComparer : IComparer<ProtoWrapper<TresorState>>
    {
        public int Compare(ProtoWrapper<TresorState> x, ProtoWrapper<TresorState> y)
        {
            return
                string.Compare(x.Proto.Name, y.Proto.Name, System.StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
