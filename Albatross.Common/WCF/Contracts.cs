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

    [ServiceContract]
    public interface IWcfRequestProcessorForDotNetClient : IDisposable {
        [OperationContract]
        Response[] Process(params Request[] requests);

        [OperationContract(Name = "ProcessDotNetRequests")]
        Response[] Process(params DotNetRequest[] requests);
    }
}
