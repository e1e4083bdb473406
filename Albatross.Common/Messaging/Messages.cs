using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Albatross.Common.Messaging {
    /// <summary>
    /// The application's own subclasses cross the wire as the known types that KnownTypes finds.
    /// </summary>
    [DataContract, KnownType("KnownTypes")]
    public class Request {
        static IEnumerable<Type> KnownTypes() {
            return SubclassesOf(typeof(Request));
        }

        /// <summary>
        /// The concrete subclasses in the loaded assemblies; an open generic type would fail the call.
        /// </summary>
        internal static IEnumerable<Type> SubclassesOf(Type baseType) {
            return AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                .Where(t => t.IsSubclassOf(baseType) && !t.IsAbstract && !t.ContainsGenericParameters);
        }
    }

    /// <summary>
    /// A request sent by a .NET client that shares its request types with the server.
    /// </summary>
    [DataContract]
    public class DotNetRequest : Request {
    }

    [DataContract, KnownType("KnownTypes")]
    public class Response {
        static IEnumerable<Type> KnownTypes() {
            return Request.SubclassesOf(typeof(Response));
        }
    }

    [DataContract]
    public class ErrorResponse : Response {
        [DataMember]
        public string StatusInfo { get; set; }

        [DataMember]
        public int StatusType { get; set; }
    }
}
