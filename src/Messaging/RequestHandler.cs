/*
 * Base classes for handlers. The non-generic one leaves the lifecycle abstract and returns null
 * from OnException, which makes RequestProcessor rethrow. The generic one casts each incoming
 * Request to TRequest and forwards it to typed overloads.
 */
using Albatross.Common;
using Albatross.Common.IoC;
using Albatross.Common.Messaging;
using Castle.MicroKernel.Registration;
using System;

namespace Albatross.ServerSide.Messaging {
    public abstract class RequestHandler : Disposable, IRequestHandler {
        public abstract void OnHandling(Request request);
        public abstract Response Handle(Request request);
        public abstract void OnHandled();

        protected override void DisposeManagedResources() {
        }

        public virtual Response OnException(Exception ex) {
            return null;
        }
    }

    public abstract class RequestHandler<TRequest> : RequestHandler, IRequestHandler<TRequest> 
        where TRequest : Request {
        public abstract Response Handle(TRequest request );

        /// <summary>
        /// The cast throws InvalidCastException when the request is not a TRequest.
        /// </summary>
        public override Response Handle(Request request) {
            return Handle((TRequest)request);
        }

        public override void OnHandling(Request request) {
            OnHandling((TRequest)request);
        }

        public virtual void OnHandling(TRequest request) {
        }

        public override void OnHandled() {
        }
    }
}
