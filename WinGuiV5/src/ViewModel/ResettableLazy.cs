using System;
using System.Threading;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// A <see cref="Lazy{T}"/> whose value can be dropped, so the next read creates it again.
    /// </summary>
    public class ResettableLazy<T>
    {
        private readonly Func<T> valueFactory;
        private readonly LazyThreadSafetyMode mode;
        private Lazy<T> lazy;

        public ResettableLazy(Func<T> valueFactory, LazyThreadSafetyMode mode = LazyThreadSafetyMode.ExecutionAndPublication)
        {
            this.valueFactory = valueFactory;
            this.mode = mode;
            lazy = new Lazy<T>(valueFactory, mode);
        }

        public T Value => lazy.Value;

        public void Reset()
        {
            lazy = new Lazy<T>(valueFactory, mode);
        }
    }
}
