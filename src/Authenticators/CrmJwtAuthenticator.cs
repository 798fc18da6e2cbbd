/*
 * Gets a JWT and installs it on a RestSharp client. When built with a token, it uses that token
 * directly. When built with a username and password, the first Authenticate call posts them as a
 * form to the auth endpoint under url and keeps the returned token in _token. Every later call
 * reuses that token without contacting the server.
 */
using System;
using System.Net;
using DorreNex.priroto.rest.Core;
using RestSharp;
using RestSharp.Authenticators;

namespace DorreNex.priroto.rest.Authenticators
{
    public class CrmJwtAuthenticator : ICrmAuthenticator
    {
        private string _token;
        private readonly string _username;
        private readonly string _password;

        public CrmJwtAuthenticator(string username, string password)
        {
            this._username = username;
            this._password = password;
        }

        public CrmJwtAuthenticator(string token)
        {
            this._token = token;
        }

        public void Authenticate(IRestClient client, IRestRequest request, string url)
        {

            if (String.IsNullOrEmpty(this._token))
            {
                RestClient restClient = new RestClient(url);
                RestRequest restRequest = new RestRequest("auth", Method.POST);

                restRequest.AddHeader("Accept", "application/json");
                restRequest.AddHeader("Content-Type", "application/x-www-form-urlencoded");

                restRequest.AddParameter("username", this._username);
                restRequest.AddParameter("password", this._password);
                IRestResponse response = restClient.Execute(restRequest);
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // Every double quote is removed from the body, so a JSON string reply such as
                    // "abc" with its quotes is stored as abc.
                    this._token = response.Content.Replace("\"","");
                }
                else
                {
                    // The message is the status enum's name, for example "Unauthorized" for a 401.
                    // _token stays empty, so the next Authenticate call tries the login again.
                    throw new CrmException(response.StatusCode.ToString());
                }
            }

            client.Authenticator = new JwtAuthenticator(this._token);

        }
    }
}
