/*
 * Turns a batch of requests into responses; implementations are disposable.
 */
using System;

namespace Albatross.Common.Messaging {
    public interface IRequestProcessor : IDisposable {
        Response[] Process(params Request[] requests);
    }
}
