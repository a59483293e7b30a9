// Stands in for the maker's support library: LazyCached<T>, a value made on first use and kept until Reset.
using System;

namespace Privobex
{
    public sealed class LazyCached<T>
    {
        private readonly Func<T> factory;
        private readonly object syncLock = new object();
        private Lazy<T> lazy;

        public LazyCached(Func<T> factory)
        {
            this.factory = factory ?? throw new ArgumentNullException(nameof(factory));
            this.lazy = new Lazy<T>(factory);
        }

        public T Value
        {
            get
            {
                lock (this.syncLock)
                    return this.lazy.Value;
            }
        }

        /// <summary>Drops the cached value, so that the next read makes it anew.</summary>
        public void Reset()
        {
            lock (this.syncLock)
                this.lazy = new Lazy<T>(this.factory);
        }
    }
}
