/*
 * Checks how RequestProcessor resolves a handler for each request, runs it, and turns failures
 * into error responses, using the fixtures from Handlers.cs. The static constructor registers
 * those handlers once for the whole partial class, which also holds the WCF test. Tests share
 * static logs and a fixed port, so parallel runs are turned off.
 */
using Albatross.Common.Exceptions;
using Albatross.Common.IoC;
using Albatross.Common.Messaging;
using Albatross.ServerSide.Messaging;
using System;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Albatross.ServerSide.Tests {
    public partial class RequestProcessorTests {
        static RequestProcessorTests() {
            ComponentRegistration.RegisterRequestHandlersFrom(typeof(RequestProcessorTests).Assembly);
        }

        static string[] Texts(Response[] responses) {
            // The cast throws if any response is not an EchoResponse, so it is only used on
            // batches expected to succeed or recover.
            return responses.Select(r => ((EchoResponse)r).Text).ToArray();
        }

        [Fact]
        public void HandlersAreRegisteredTransientUnderTheirRequestType() {
            var handler = Container.Resolve(typeof(EchoRequest));
            Assert.IsType<EchoHandler>(handler);
            // A second resolve returning another instance is what shows transient registration.
            Assert.NotSame(handler, Container.Resolve(typeof(EchoRequest)));
        }

        [Fact]
        public void ProcessAnswersEachRequestInOrderBetweenTheHooks() {
            var processor = new HookedProcessor();
            var responses = processor.Process(new EchoRequest { Text = "a" }, new EchoRequest { Text = "b" });
            Assert.Equal(new[] { "a", "b" }, Texts(responses));
            Assert.Equal(new[] { "processing 2", "processed 2" }, processor.Log);
        }

        [Fact]
        public void NullBatchGivesNullAfterTheHooks() {
            var processor = new HookedProcessor();
            Assert.Null(processor.Process(null));
            // The trailing spaces come from the null counts in HookedProcessor's messages.
            Assert.Equal(new[] { "processing ", "processed " }, processor.Log);
        }

        [Fact]
        public void OpenGenericRequestReachesItsHandler() {
            Assert.Equal(new[] { "Int32 5" }, Texts(new RequestProcessor().Process(new GenericRequest<int> { Value = 5 })));
        }

        [Fact]
        public void HandlerRunsOnHandlingBeforeHandleAndIsDisposedAndReleasedAfter() {
            EchoHandler.Log.Clear();
            new RequestProcessor().Process(new EchoRequest { Text = "x" });
            Assert.Equal(new[] { "handling x", "handle x", "disposed" }, EchoHandler.Log);
            // Nothing, the container included, keeps the handler once it has run.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            // Only the constructor sets Last, so it points at the handler this Process created.
            Assert.False(EchoHandler.Last.IsAlive);
        }

        [Fact]
        public void FailureEndsTheBatchWithOneErrorResponseCarryingItsCode() {
            var responses = new RequestProcessor().Process(
                new EchoRequest { Text = "a" }, new FailRequest { Error = new AlbatrossException("bad", 7) }, new EchoRequest { Text = "c" });
            // The failure at index 1 ends the batch: "a" is answered, the error takes the failed
            // request's place, and "c" is never processed, giving 2 responses.
            Assert.Equal(2, responses.Length);
            var error = Assert.IsType<ErrorResponse>(responses[1]);
            Assert.Equal("bad", error.StatusInfo);
            // The exception's message and its second argument, 7, reach the response.
            Assert.Equal(7, error.StatusType);
        }

        [Fact]
        public void MissingHandlerGivesCodeOneAndOtherFailuresCodeTwo() {
            var processor = new RequestProcessor();
            // Single also asserts that exactly one response comes back.
            Assert.Equal(1, ((ErrorResponse)processor.Process(new UnhandledRequest()).Single()).StatusType);
            var other = (ErrorResponse)processor.Process(new FailRequest { Error = new InvalidOperationException("odd") }).Single();
            Assert.Equal(2, other.StatusType);
            Assert.Equal("odd", other.StatusInfo);
        }

        [Fact]
        public void HandlersOnExceptionResponseReplacesTheFailure() {
            var responses = new RequestProcessor().Process(
                new FailRequest { Error = new TimeoutException("slow") }, new EchoRequest { Text = "b" });
            // The recovered response takes the failed request's place and the batch goes on to
            // "b".
            Assert.Equal(new[] { "recovered slow", "b" }, Texts(responses));
        }
    }
}
