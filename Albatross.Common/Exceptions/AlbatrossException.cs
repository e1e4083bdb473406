using System;

namespace Albatross.Common.Exceptions {
    /// <summary>
    /// A failure whose Code reaches the client in the ErrorResponse.
    /// </summary>
    public class AlbatrossException : Exception {
        public AlbatrossException(string message, int code) : base(message) {
            Code = code;
        }

        public int Code { get; private set; }
    }
}
