/*
 * Starts both services through Program.Open on port 18733, away from the example's default 8733,
 * and calls each one through a SOAP channel. Responses, including the error for the unhandled
 * request, must come back with their types intact.
 */
using Albatross.Common.Messaging;
using Albatross.Common.WCF;
using Albatross.ServerSide.Host;
using System.ServiceModel;
using Xunit;

namespace Albatross.ServerSide.Tests {
    public partial class RequestProcessorTests {
        static T Client<T>(string address) {
            return new ChannelFactory<T>(new BasicHttpBinding(), address).CreateChannel();
        }

        [Fact]
        public void ClientsGetResponsesFromBothServicesOverSoap() {
            var hosts = Program.Open("http://localhost:18733/tests");
            try {
                var responses = Client<IWcfRequestProcessor>("http://localhost:18733/tests/RequestProcessor")
                    .Process(new Request[] { new EchoRequest { Text = "a" }, new UnhandledRequest() });
                Assert.Equal("a", ((EchoResponse)responses[0]).Text);
                Assert.Equal(1, Assert.IsType<ErrorResponse>(responses[1]).StatusType);

                var dotNetClient = Client<IWcfRequestProcessorForDotNetClient>("http://localhost:18733/tests/DotNetClient");
                Assert.Equal(new[] { "b" }, Texts(dotNetClient.Process(new EchoRequest { Text = "b" })));
                // The DotNetClient service accepts a bare request as well as an explicit array,
                // and both yield one echo.
                Assert.Equal(new[] { "c" }, Texts(dotNetClient.Process(new Request[] { new EchoRequest { Text = "c" } })));
            } finally {
                // Closing in finally frees the port even when an assertion fails.
                foreach (var host in hosts) {
                    host.Close();
                }
            }
        }
    }
}
