using Albatross.Common.Messaging;
using System;

namespace Albatross.Common.WCF {
    public interface IWcfRequestProcessor : IDisposable {
        Response[] Process(params Request[] requests);
        Response[] Process(params DotNetRequest[] requests);
    }

    public interface IWcfRequestProcessorForDotNetClient : IWcfRequestProcessor {
    }
}
