/*
 * Declares the handler contract that RequestProcessor drives: OnHandling, Handle, then OnHandled,
 * with OnException able to supply a response. The generic form adds request-typed overloads.
 */
using Albatross.Common.Messaging;
using System;
namespace Albatross.ServerSide.Messaging {
    public interface IRequestHandler : IDisposable {
        void OnHandling(Request request);
        Response Handle(Request request);
        void OnHandled();
        Response OnException(Exception ex);
    }

    public interface IRequestHandler<TRequest> : IRequestHandler
        where TRequest : Request
    {
        Response Handle(TRequest request);
        void OnHandling(TRequest request);
    }
}
