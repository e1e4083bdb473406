/*
 * Two WCF service classes, each created per call, expose the same two Process overloads and pass
 * both to an IRequestProcessor. That processor is a new RequestProcessor by default, or the one
 * given to the constructor. The DotNetRequest overload hands its array on as a Request array
 * through array covariance, without copying it.
 */
using System.ServiceModel;
using Albatross.Common.Messaging;
using Albatross.Common.WCF;
using Albatross.ServerSide.Messaging;

namespace Albatross.ServerSide.WCF {
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class WcfRequestProcessor : IWcfRequestProcessor {
        /// <summary>
        /// Set once in a constructor. WCF uses the parameterless one unless an instance provider is
        /// configured, and that constructor builds a default processor.
        /// </summary>
        IRequestProcessor _RequestProcessor;
        public WcfRequestProcessor() {
            _RequestProcessor = new RequestProcessor();
        }

        public WcfRequestProcessor(IRequestProcessor requestProcessor) {
            _RequestProcessor = requestProcessor;
        }

        public virtual Response[] Process(params Request[] requests) {
            return _RequestProcessor.Process(requests);
        }

        public virtual Response[] Process(params DotNetRequest[] requests) {
            return _RequestProcessor.Process(requests);
        }

        /// <summary>
        /// Dispose does not dispose the wrapped processor.
        /// </summary>
        public void Dispose()
        {
            
        }
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class WcfRequestProcessorForDotNetClient : IWcfRequestProcessorForDotNetClient {
        IRequestProcessor _RequestProcessor;
        public WcfRequestProcessorForDotNetClient() {
            _RequestProcessor = new RequestProcessor();
        }

        public WcfRequestProcessorForDotNetClient(IRequestProcessor requestProcessor) {
            _RequestProcessor = requestProcessor;
        }

        public virtual Response[] Process(params Request[] requests) {
            return _RequestProcessor.Process(requests);
        }

        public virtual Response[] Process(params DotNetRequest[] requests) {
            return _RequestProcessor.Process(requests);
        }

        public void Dispose() {

        }
    }
}
