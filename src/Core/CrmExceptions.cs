/*
 * Two exception types that carry a message and, if given, an inner exception. CrmJwtAuthenticator
 * throws CrmException with the HTTP status name when its login does not return 200.
 */
using System;
using System.Web;

namespace DorreNex.priroto.rest.Core
{
    public class CrmException : System.Exception
    {
        public CrmException(string message) : base(message) { }
        public CrmException(string message, Exception ex) : base(message, ex) { }
    }

    public class UnknownException : System.Exception
    {
        public UnknownException(string message) : base(message) { }
        public UnknownException(string message, Exception ex) : base(message, ex) { }
    }
}
