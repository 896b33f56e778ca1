/*
 * Pairs a view control with its model and gives the pair value equality. Two holders with equal
 * windows and equal models compare equal and produce the same hash, so they can be matched in
 * collections by content rather than by reference.
 */
using System.Collections.Generic;
using System.Windows.Controls;

namespace WinGuiV5.ZenlavoModel
{
    internal class ModelHolder<TWindowType, TModelType>
        where TWindowType : UserControl, new()
        where TModelType : ICreatableModel, new()
    {
        internal TWindowType Window { get; set; }
        internal TModelType Model { get; set; }

        public ModelHolder(TWindowType wnd, TModelType item)
        {
            Window = wnd;
            Model = item;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;

            // Anything that is not a holder with the same two type arguments is unequal; otherwise
            // the typed overload decides.
            if (obj as ModelHolder<TWindowType, TModelType> == null)
                return false;

            return ((ModelHolder<TWindowType, TModelType>)obj).Equals(this);
        }

        protected bool Equals(ModelHolder<TWindowType, TModelType> other)
        {
            // The default comparer for each type uses that type's own Equals, and a null field
            // equals only another null.
            return EqualityComparer<TWindowType>.Default.Equals(Window, other.Window) && EqualityComparer<TModelType>.Default.Equals(Model, other.Model);
        }

        public override int GetHashCode()
        {
            // Scaling the window hash by 397 before the XOR means swapping equal-hashed values
            // between fields changes the result; a null field contributes 0.
            return EqualityComparer<TWindowType>.Default.GetHashCode(Window) * 397 ^ EqualityComparer<TModelType>.Default.GetHashCode(Model);
        }
    }
}
