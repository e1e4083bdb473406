using Albatross.Common.Messaging;
using System;
using System.ServiceModel;

namespace Albatross.Common.WCF {
    [ServiceContract]
    public interface IWcfRequestProcessor : IDisposable {
        [OperationContract]
        Response[] Process(params Request[] requests);

        [OperationContract(Name = "ProcessDotNetRequests")]
        Response[] Process(params DotNetRequest[] requests);
    }

    /// <summary>
    /// The same operations as IWcfRequestProcessor, declared again: Mono's WCF overflows its stack
    /// on a service contract that inherits another.
    /// </summary>
    [ServiceContract]
    public interface IWcfRequestProcessorForDotNetClient : IDisposable {
        [OperationContract]
        Response[] Process(params Request[] requests);

        [OperationContract(Name = "ProcessDotNetRequests")]
        Response[] Process(params DotNetRequest[] requests);
    }
}
