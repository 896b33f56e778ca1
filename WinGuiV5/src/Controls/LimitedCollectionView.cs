/*
 * Shows at most Limit items of an underlying collection by capping Count and clamping moves of the
 * current item; any position past the limit is treated as after-last. Limit starts at
 * int.MaxValue, so the view is unlimited until it is set, and a change raises notifications for
 * both Count and Limit.
 */
using System.Collections;
using System.ComponentModel;
using System.Windows.Data;

namespace WinGuiV5.Controls
{
    public class LimitedCollectionView : CollectionView, IEnumerable
    {
        private int _limit;

        public LimitedCollectionView(IEnumerable list)
            : base(list)
        {
            Limit = int.MaxValue;
        }

        public int Limit
        {
            get { return _limit; }
            set
            {
                // Setting the same value raises no notifications.
                if (_limit == value)
                    return;

                _limit = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Limit)));
            }
        }

        public override int Count
        {
            get { return System.Math.Min(base.Count, Limit); }
        }

        public override bool MoveCurrentToLast()
        {
            return MoveCurrentToPosition(Count - 1);
        }

        public override bool MoveCurrentToNext()
        {
            // From the last visible item, moving next jumps to base.Count, the after-last position
            // of the full list, instead of into hidden items. Example: 10 items with Limit 3 moves
            // from position 2 to 10.
            if (CurrentPosition == Count - 1)
                return MoveCurrentToPosition(base.Count);
            return base.MoveCurrentToNext();
        }

        public override bool MoveCurrentToPrevious()
        {
            if (IsCurrentAfterLast)
                return MoveCurrentToPosition(Count - 1);
            return base.MoveCurrentToPrevious();
        }

        public override bool MoveCurrentToPosition(int position)
        {
            // Any position at or beyond the limit maps to after-last.
            if (position < Count)
                return base.MoveCurrentToPosition(position);
            return base.MoveCurrentToPosition(base.Count);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // Walks the view's own currency: it starts at the first item, yields nothing when the
            // view is empty, and moves the current position as it goes.
            if (!MoveCurrentToFirst())
                yield break;
            do
            {
                yield return CurrentItem;
            }
            while (MoveCurrentToNext());
        }
    }
}
