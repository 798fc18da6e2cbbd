/*
 * Common contract: set up the given client's authentication against the server at url.
 */
using RestSharp;

namespace DorreNex.priroto.rest.Authenticators
{
    public interface ICrmAuthenticator
    {
        void Authenticate(IRestClient client, IRestRequest request, string url);
    }
}
