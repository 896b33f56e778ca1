/*
 * Shows at most Limit items of the wrapped collection. Count is capped, and any currency move past
 * the last allowed item lands on the base after-last position, so enumeration, which walks
 * currency, stops at Limit.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Data;
using System;

namespace WinGuiV5.Controls {
	public class LimitedCollectionView : CollectionView, IEnumerable {
		public int Limit {
			get { return ndd; }
			set {
				if (ndd != value) {
					ndd = value;
					// Count depends on Limit, so both notifications are raised; the constructor
					// sets int.MaxValue, which leaves the view uncapped.
					this.OnPropertyChanged(new PropertyChangedEventArgs("Count"));
					this.OnPropertyChanged(new PropertyChangedEventArgs("Limit"));
				}
			}
		}
		int ndd;
		public LimitedCollectionView(IEnumerable list)
			: base(list) {
			Limit = int.MaxValue;
		}

		public override int Count {
			get { return Math.Min(base.Count, Limit); }
		}

		public override bool MoveCurrentToLast() {
			return base.MoveCurrentToPosition(Count - 1);
		}

		public override bool MoveCurrentToNext() {
			// With Limit 3 over 10 items, moving next from position 2 jumps to position 10, after
			// the last item, instead of reaching item 3.
			if (base.CurrentPosition == Count - 1) {
				return base.MoveCurrentToPosition(base.Count);
			}
			else {
				return base.MoveCurrentToNext();
			}
		}

		public override bool MoveCurrentToPrevious() {
			if (base.IsCurrentAfterLast) {
				return base.MoveCurrentToPosition(Count - 1);
			}
			else {
				return base.MoveCurrentToPrevious();
			}
		}

		public override bool MoveCurrentToPosition(int position) {
			if (position < Count) {
				return base.MoveCurrentToPosition(position);
			}
			else {
				return base.MoveCurrentToPosition(base.Count);
			}
		}

		System.Collections.IEnumerator IEnumerable.GetEnumerator() {
			// Starts at the first item and moves currency while enumerating.
			if (!MoveCurrentToFirst()) {
				yield break;
			}
			do {
				yield return CurrentItem;
			} while (MoveCurrentToNext());
		}
	}
}
