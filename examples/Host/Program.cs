/*
 * Runs a console host that serves request processing over SOAP, with a greeting request and
 * handler as the sample. Main registers the handlers found in this assembly, then opens two
 * services under one base address. It prints where each service listens and closes them all after
 * Enter is pressed. The public Open is also used by the tests to start the same services on
 * another port.
 */
using Albatross.Common.Messaging;
using Albatross.Common.WCF;
using Albatross.ServerSide.Messaging;
using Albatross.ServerSide.WCF;
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Albatross.ServerSide.Host {
    [DataContract]
    public class GreetingRequest : DotNetRequest {
        [DataMember]
        public string Name { get; set; }
    }

    [DataContract]
    public class GreetingResponse : Response {
        [DataMember]
        public string Greeting { get; set; }
    }

    public class GreetingHandler : RequestHandler<GreetingRequest> {
        public override Response Handle(GreetingRequest request) {
            // A null Name still gives "Hello, " because string concatenation treats null as empty.
            return new GreetingResponse { Greeting = "Hello, " + request.Name };
        }
    }

    public static class Program {
        public static void Main(string[] args) {
            ComponentRegistration.RegisterRequestHandlersFrom(typeof(Program).Assembly);
            // Without arguments the services end up at .../albatross/RequestProcessor and
            // .../albatross/DotNetClient.
            var hosts = Open(args.Length > 0 ? args[0] : "http://localhost:8733/albatross");
            foreach (var host in hosts) {
                Console.WriteLine("{0} listens at {1}", host.Description.Name, host.BaseAddresses[0]);
            }

            Console.WriteLine("Press Enter to stop.");
            Console.ReadLine();
            foreach (var host in hosts) {
                host.Close();
            }
        }

        /// <summary>
        /// Opens both services on BasicHttpBinding, each under its own path of baseAddress.
        /// </summary>
        public static ServiceHost[] Open(string baseAddress) {
            return new[] {
                Open(typeof(WcfRequestProcessor), typeof(IWcfRequestProcessor), baseAddress + "/RequestProcessor"),
                Open(typeof(WcfRequestProcessorForDotNetClient), typeof(IWcfRequestProcessorForDotNetClient), baseAddress + "/DotNetClient")
            };
        }

        static ServiceHost Open(Type service, Type contract, string address) {
            var host = new ServiceHost(service, new Uri(address));
            // The empty relative address places the endpoint at the host's base address itself.
            host.AddServiceEndpoint(contract, new BasicHttpBinding(), "");
            host.Open();
            return host;
        }
    }
}
