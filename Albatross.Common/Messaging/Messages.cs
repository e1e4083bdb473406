using System.Runtime.Serialization;

namespace Albatross.Common.Messaging {
    [DataContract]
    public class Request {
    }

    /// <summary>
    /// A request sent by a .NET client that shares its request types with the server.
    /// </summary>
    [DataContract]
    public class DotNetRequest : Request {
    }

    [DataContract]
    public class Response {
    }

    [DataContract]
    public class ErrorResponse : Response {
        [DataMember]
        public string StatusInfo { get; set; }

        [DataMember]
        public int StatusType { get; set; }
    }
}
