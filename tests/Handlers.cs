/*
 * Provides test requests, handlers and a processor subclass that record what the request pipeline
 * does with them. EchoHandler writes each step into a static log and keeps a weak reference to its
 * newest instance. FailHandler throws whatever exception its request carries, and HookedProcessor
 * logs its batch hooks. UnhandledRequest has no handler here.
 */
using Albatross.Common.Messaging;
using Albatross.ServerSide.Messaging;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Albatross.ServerSide.Tests {
    [DataContract]
    public class EchoRequest : DotNetRequest {
        [DataMember]
        public string Text { get; set; }
    }

    [DataContract]
    public class EchoResponse : Response {
        [DataMember]
        public string Text { get; set; }
    }

    public class EchoHandler : RequestHandler<EchoRequest> {
        /// <summary>
        /// Static and shared by all instances, so it keeps growing across tests until a test clears
        /// it.
        /// </summary>
        public static readonly List<string> Log = new List<string>();
        /// <summary>
        /// Overwritten by every constructor, so it refers only to the newest handler without
        /// keeping it alive.
        /// </summary>
        public static WeakReference Last;

        public EchoHandler() {
            Last = new WeakReference(this);
        }

        public override void OnHandling(EchoRequest request) {
            Log.Add("handling " + request.Text);
        }

        public override Response Handle(EchoRequest request) {
            Log.Add("handle " + request.Text);
            return new EchoResponse { Text = request.Text };
        }

        protected override void DisposeManagedResources() {
            Log.Add("disposed");
        }
    }

    [DataContract]
    public class GenericRequest<T> : Request {
        public T Value { get; set; }
    }

    public class GenericHandler<T> : RequestHandler<GenericRequest<T>> {
        public override Response Handle(GenericRequest<T> request) {
            // For GenericRequest<int> with Value 5 this gives "Int32 5", since Type.Name is the
            // runtime name, not the C# keyword.
            return new EchoResponse { Text = typeof(T).Name + " " + request.Value };
        }
    }

    /// <summary>
    /// Its handler throws Error; it recovers from a TimeoutException only.
    /// </summary>
    [DataContract]
    public class FailRequest : Request {
        public Exception Error { get; set; }
    }

    public class FailHandler : RequestHandler<FailRequest> {
        public override Response Handle(FailRequest request) {
            // A null Error makes this throw a NullReferenceException instead.
            throw request.Error;
        }

        public override Response OnException(Exception ex) {
            return ex is TimeoutException ? new EchoResponse { Text = "recovered " + ex.Message } : null;
        }
    }

    /// <summary>
    /// No handler is registered for it.
    /// </summary>
    [DataContract]
    public class UnhandledRequest : DotNetRequest {
    }

    public class HookedProcessor : RequestProcessor {
        public readonly List<string> Log = new List<string>();

        protected override void OnProcessing(Request[] requests) {
            // On a null batch requests?.Length is null, which concatenates as empty and leaves
            // "processing ".
            Log.Add("processing " + requests?.Length);
        }

        protected override void OnProcessed(Request[] requests, List<Response> results) {
            Log.Add("processed " + results?.Count);
        }
    }
}
