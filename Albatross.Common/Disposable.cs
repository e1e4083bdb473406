using System;

namespace Albatross.Common {
    /// <summary>
    /// Dispose releases what the subclass holds through DisposeManagedResources.
    /// </summary>
    public abstract class Disposable : IDisposable {
        public void Dispose() {
            DisposeManagedResources();
        }

        protected abstract void DisposeManagedResources();
    }
}
