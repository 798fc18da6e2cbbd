/*
 * Gets an OAuth2 bearer token through the password grant and installs it on a RestSharp client.
 * The first Authenticate call posts the fixed client id and secret, plus the stored username and
 * password, to oauth2/token under url. It reads access_token from the JSON reply and keeps it in
 * _token. Later calls skip the request and reuse the kept token.
 */
using System;
using System.Collections.Generic;
using RestSharp;
using RestSharp.Authenticators;
using Newtonsoft.Json;

namespace DorreNex.priroto.rest.Authenticators
{
    public class CrmOauth2Authenticator : ICrmAuthenticator
    {
        /// <summary>
        /// Sent with ClientSecret as the client_id and client_secret form fields on each token
        /// request.
        /// </summary>
        private const string ClientId = "YOUR_CLIENT_ID";
        private const string ClientSecret = "YOUR_CLIENT_SECRET";
        private readonly string _username;
        private readonly string _password;

        private string _token;

        public CrmOauth2Authenticator(string username, string password)
        {
            this._username = username;
            this._password = password;
        }

        public void Authenticate(IRestClient client, IRestRequest request, string url)
        {
            if (String.IsNullOrEmpty(this._token))
            {
                RestClient restClient = new RestClient(url);
                RestRequest restRequest = new RestRequest("oauth2/token", Method.POST);

                restRequest.AddHeader("Accept", "application/json");
                restRequest.AddHeader("Content-Type", "application/x-www-form-urlencoded");

                restRequest.AddParameter("client_id", CrmOauth2Authenticator.ClientId);
                restRequest.AddParameter("client_secret", CrmOauth2Authenticator.ClientSecret);
                restRequest.AddParameter("grant_type", "password");
                restRequest.AddParameter("username", this._username);
                restRequest.AddParameter("password", this._password);
                // The body is read whatever the status code is. A reply without an access_token
                // key makes the indexer below throw KeyNotFoundException, and _token stays empty.
                string response = restClient.Execute(restRequest).Content;

                Dictionary<string, object> JSONResp =
                    JsonConvert.DeserializeObject<Dictionary<string, object>>(response);
                this._token = JSONResp["access_token"].ToString();
            }

            // RestSharp adds this token as an Authorization header of the form "Bearer <token>" to
            // requests that client sends.
            client.Authenticator = new OAuth2AuthorizationRequestHeaderAuthenticator(_token, "Bearer");

        }
    }
}
