/*
 * Stores the API key given at construction, but Authenticate throws NotSupportedException on every
 * call and never sets up the client.
 */
using System;
using RestSharp;

namespace DorreNex.priroto.rest.Authenticators
{
    public class CrmApikeyAuthenticator : ICrmAuthenticator
    {
        public readonly string ApiKey;
        public CrmApikeyAuthenticator(string apikey)
        {
            // The key is stored as given; null or empty text is accepted.
            this.ApiKey = apikey;
        }

        public void Authenticate(IRestClient client, IRestRequest request, string url)
        {
            throw new NotSupportedException("API key authentication is not supported.");
        }
    }
}
