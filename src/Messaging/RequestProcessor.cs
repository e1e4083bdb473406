/*
 * Runs a batch of requests, one at a time and in order, through handlers resolved from the
 * container, with OnProcessing and OnProcessed hooks around the batch. Each handler runs
 * OnHandling, Handle and OnHandled, and may turn its own exception into a response. Otherwise the
 * exception stops the batch, and one error response is appended after the responses already
 * produced. The error code comes from the AlbatrossException, or is 1 for a missing handler and 2
 * for anything else.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Albatross.Common.Messaging;
using Albatross.Common.IoC;
using Albatross.ServerSide.Messaging;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel;
using Albatross.Common.Exceptions;
using System.Security;
using System.Security.Permissions;
using System.Security.Principal;

namespace Albatross.ServerSide.Messaging {
    public class RequestProcessor : IRequestProcessor {
        #region Albatross.Common.Messaging.IRequestProcessor Members

        public void Dispose() {
        }

        public virtual Response[] Process(params Request[] requests) {
            OnProcessing(requests);
            var responses = ProcessCore(requests);
            OnProcessed(requests, responses);
            // Null input yields null output; otherwise the list is copied to an array.
            return responses?.ToArray();
        }

        protected virtual void OnProcessed(Request[] requests, List<Response> results) {
        }

        protected virtual List<Response> ProcessCore(Request[] requests) {
            if (requests == null) {
                return null;
            }

            List<Response> responses = new List<Response>(requests.Length);
            try {
                foreach (Request request in requests) {
                    responses.Add(ResolveHandler(request));
                }
            } catch (Exception ex) {
                // A failure ends the loop. If the second of three requests throws, the result
                // holds the first response plus one error response, and the third request never
                // runs.
                responses.Add(OnException(ex));
            }

            return responses;
        }

        protected virtual void OnProcessing(Request[] requests) {
        }

        protected virtual Response ResolveHandler(Request request) {
            // The container is keyed by the request's runtime type (see ComponentRegistration).
            // The handler is released, which disposes it, once it has run, whether it succeeded or
            // failed.
            var handler = (IRequestHandler)Container.Resolve(request.GetType());
            try {
                return ExecuteHandler(request, handler);
            } finally {
                Container.Release(handler);
            }
        }

        protected virtual Response ExecuteHandler(Request request, IRequestHandler handler) {
            try {
                handler.OnHandling(request);
                var response = handler.Handle(request);
                handler.OnHandled();
                return response;
            } catch (Exception ex) {
                var handlerResponse = handler.OnException(ex);
                // A null from OnException rethrows with the original stack trace, which reaches
                // ProcessCore's catch after the handler has been released.
                if (handlerResponse == null) {
                    throw;
                }
                
                return handlerResponse;
            }
        }

        protected virtual Response OnException(Exception ex) {
            // The comparison is by exact type, so subclasses of AlbatrossException or
            // ComponentNotFoundException fall through to code 2.
            if (ex.GetType() == typeof(AlbatrossException)) {
                return GenerateErrorResponseForClient(ex.Message, ((AlbatrossException)ex).Code);
            }

            if (ex.GetType() == typeof(ComponentNotFoundException)) {
                return GenerateErrorResponseForClient(ex.Message, 1);
            }

            return GenerateErrorResponseForClient(ex.Message, 2);
        }

        protected virtual ErrorResponse GenerateErrorResponseForClient(string message, int ErrorCode) {
            var resp = new ErrorResponse();
            resp.StatusInfo = message;
            resp.StatusType = ErrorCode;
            return resp;
        }
        #endregion
    }
}
