/*
 * Sends HTTP calls to the CRM's JSON:API root through RestSharp. The base URL and authenticator
 * live in static fields that SetAuthorization fills, and they are shared by every call. Each call
 * builds a fresh client, asks for the JSON:API media type, lets the authenticator sign the request
 * and returns the raw body on success. Failures are read into ApiErrors: GET turns a 404 into the
 * string "404" and otherwise throws CrmException, while writes, uploads and deletes wrap that
 * CrmException in UnknownException. A save can first run server-side field formulas, with on_save
 * for PATCH, and on_create followed by on_save for POST.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using DorreNex.priroto.rest.Authenticators;
using DorreNex.priroto.rest.Core;
using DorreNex.priroto.rest.DataObjects;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;


namespace DorreNex.priroto.rest.Managers
{
    public static class RestManager
    {
        /// <summary>
        /// Shared by every request; when null, requests are sent without authentication.
        /// </summary>
        public static ICrmAuthenticator Authenticator;
        public static string CrmUrl;

        public static void SetAuthorization(ICrmAuthenticator authenticator, string crmUrl)
        {
            Authenticator = authenticator;
            // All request paths passed later are resolved relative to this versioned API root.
            CrmUrl = crmUrl + "/api/v1/";
        }

        public static string GetRequest(string searchUrl)
        {
            var rest = new RestClient(CrmUrl);
            var request = new RestRequest(searchUrl) { RequestFormat = DataFormat.Json };
            request.AddHeader("Accept", "application/vnd.api+json");
            Authenticator?.Authenticate(rest, request, CrmUrl);
            var response = rest.Execute(request);
            if (response.IsSuccessful)
            {
                return response.Content;
            }
            var restError = ReadErrors(response);
            // Callers must compare the result with "404" to tell not-found from real content;
            // SearchManager stops paging on it.
            if (restError.Errors.FirstOrDefault()?.Status == ((int)HttpStatusCode.NotFound).ToString())
            {
                return ((int)HttpStatusCode.NotFound).ToString();
            }
            throw new CrmException(restError.Errors.FirstOrDefault()?.Detail);
        }
        /// <summary>
        /// When runFormulaLanguage is non-blank, the body is replaced by the formula service's
        /// response before saving, so the saved JSON is what that service returned rather than the
        /// caller's text.
        /// </summary>
        public static string PostPatchRequest(string url, Method method, string data, string runFormulaLanguage)
        {
            if (!string.IsNullOrWhiteSpace(runFormulaLanguage))
            {
                // Kept so the POST branch can recover the caller's attributes after data is
                // rewritten.
                var dataWithoutFormulas = data;
                // Formula calls use their own client whose base URL already holds the language
                // query, so their requests carry no resource path.
                var restFormulas = new RestClient(CrmUrl + "fieldformulas?lang=" + runFormulaLanguage);

                if (method == Method.PATCH)
                {
                    data = RunPatchFormulas(data, restFormulas);
                }
                else if (method == Method.POST) // Create new object
                {
                    JObject jsonData = JObject.Parse(data);
                    // The on_create request sends the data object with empty attributes and a meta
                    // member added beside data.
                    jsonData["data"]["attributes"] = new JObject();
                    JToken meta = JToken.Parse("{\"formula_type\":\"on_create\",\"scope\":\"entity\"}");
                    jsonData.Add("meta", meta);
                    data = jsonData.ToString();
                    var request = new RestRequest { Method = Method.POST };
                    request.AddParameter("application/vnd.api+json", data, ParameterType.RequestBody);
                    request.RequestFormat = DataFormat.Json;
                    request.AddHeader("Accept", "application/vnd.api+json");
                    Authenticator?.Authenticate(restFormulas, request, CrmUrl);
                    var response = restFormulas.Execute(request);

                    if (response.IsSuccessful)
                    {
                        JObject listFormulas = JObject.Parse(response.Content);
                        if (listFormulas?["data"]?["attributes"] != null)
                        {
                            Dictionary<string, string> dictListFormulas = JsonConvert.DeserializeObject<Dictionary<string, string>>(listFormulas["data"]["attributes"].ToString());

                            var jsonDataWithoutFormulas = JObject.Parse(dataWithoutFormulas);
                            Dictionary<string, string> dictNewFormulas = JsonConvert.DeserializeObject<Dictionary<string, string>>(jsonDataWithoutFormulas["data"]["attributes"].ToString());
                            if (dictListFormulas != null && dictListFormulas.Any())
                            {
                                // Caller values override formula results: formulas {a:1,b:2} and
                                // input {b:5} merge to {a:1,b:5}.
                                foreach (KeyValuePair<string, string> item in dictNewFormulas)
                                {
                                    if (dictListFormulas.ContainsKey(item.Key))
                                        dictListFormulas[item.Key] = item.Value;
                                    else
                                        dictListFormulas.Add(item.Key, item.Value);
                                }

                                JObject originalData = JObject.Parse(dataWithoutFormulas);
                                originalData["data"]["attributes"] = JToken.FromObject(dictListFormulas);

                                // The merged body then runs through on_save, so a create passes
                                // both formula stages.
                                data = RunPatchFormulas(originalData.ToString(), restFormulas);
                            }
                            else
                            {
                                // With no on_create values, the caller's original body goes to
                                // on_save unchanged.
                                data = RunPatchFormulas(dataWithoutFormulas, restFormulas);
                            }
                        }
                        else
                        {
                            data = RunPatchFormulas(dataWithoutFormulas, restFormulas);
                        }
                    }
                    else
                    {
                        var error = ReadErrors(response);
                        // Throwing and catching here leaves callers with an UnknownException whose
                        // inner exception is the CrmException.
                        try
                        {
                            throw new CrmException($"Formula: {error.Errors.FirstOrDefault()?.Detail}");
                        }
                        catch (System.Exception ex)
                        {
                            throw new UnknownException($"Formula: {ex.Message}", ex);
                        }
                    }
                }
            }

            // Saves data, which holds the formula output whenever formulas ran, to the resource
            // path on the main client.
            var rest = new RestClient(CrmUrl);
            var saveRequest = new RestRequest(url, method);
            saveRequest.AddParameter("application/vnd.api+json", data, ParameterType.RequestBody);
            saveRequest.RequestFormat = DataFormat.Json;
            saveRequest.AddHeader("accept", "application/vnd.api+json");
            Authenticator?.Authenticate(rest, saveRequest, CrmUrl);
            var saveResponse = rest.Execute(saveRequest);
            if (saveResponse.IsSuccessful)
            {
                return saveResponse.Content;
            }

            var restError = ReadErrors(saveResponse);
            try
            {
                throw new CrmException(restError.Errors.FirstOrDefault()?.Detail);
            }
            catch (System.Exception ex)
            {
                throw new UnknownException(ex.Message, ex);
            }
        }
        /// <summary>
        /// Inserts the on_save meta right after the first character of the JSON text. The body must
        /// therefore start with '{' and hold at least one more member, because the inserted text
        /// ends with a comma: {"data":…} becomes {"meta":{…},"data":…}. On success the response
        /// body replaces data.
        /// </summary>
        private static string RunPatchFormulas(string data, RestClient rest)
        {
            var formulaTag = "\"meta\":{\"formula_type\":\"on_save\",\"scope\":\"entity\"},";
            var jsonFormula = data.Insert(1, formulaTag);

            var request = new RestRequest { Method = Method.POST };
            request.AddParameter("application/vnd.api+json", jsonFormula, ParameterType.RequestBody);
            request.RequestFormat = DataFormat.Json;
            request.AddHeader("Accept", "application/vnd.api+json");
            Authenticator?.Authenticate(rest, request, CrmUrl);
            var response = rest.Execute(request);

            if (response.IsSuccessful)
            {
                data = response.Content;
            }
            else
            {
                var error = ReadErrors(response);
                try
                {
                    throw new CrmException($"Formula: {error.Errors.FirstOrDefault()?.Detail}");
                }
                catch (System.Exception ex)
                {
                    throw new UnknownException($"Formula: {ex.Message}", ex);
                }
            }

            return data;
        }

        /// <summary>
        /// Reads the error list of a failed response. A response without a body, such as a
        /// network error or a bare 404, gives one error with the response's own status and message.
        /// </summary>
        private static ApiErrors ReadErrors(IRestResponse response)
        {
            return JsonConvert.DeserializeObject<ApiErrors>(response.Content)
                   ?? new ApiErrors { Errors = new List<ApiError> { new ApiError { Status = ((int)response.StatusCode).ToString(), Detail = response.ErrorMessage } } };
        }

        /// <summary>
        /// Sends the file at path as the multipart form field "file" and parses a successful
        /// response into FileUploadResponse.
        /// </summary>
        public static FileUploadResponse FileUploadRequest(string url, string path)
        {
            var rest = new RestClient(CrmUrl);
            var request = new RestRequest(url, Method.POST);
            request.AlwaysMultipartFormData = true;
            request.RequestFormat = DataFormat.Json;
            request.AddHeader("accept", "application/vnd.api+json");
            request.AddFile("file", path);
            Authenticator?.Authenticate(rest, request, CrmUrl);
            var response = rest.Execute(request);
            if (response.IsSuccessful)
            {
                return JsonConvert.DeserializeObject<FileUploadResponse>(response.Content);
            }
            var error = ReadErrors(response);
            try
            {
                throw new CrmException(error.Errors.FirstOrDefault()?.Detail);
            }
            catch (System.Exception ex)
            {
                throw new UnknownException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Returns the response body on success; failures are wrapped in UnknownException in the
        /// same way as saves.
        /// </summary>
        public static string DeleteRequest(string url)
        {
            var rest = new RestClient(CrmUrl);
            var request = new RestRequest(url, Method.DELETE) { RequestFormat = DataFormat.Json };
            request.AddHeader("accept", "application/vnd.api+json");
            Authenticator?.Authenticate(rest, request, CrmUrl);
            var response = rest.Execute(request);
            if (response.IsSuccessful)
            {
                return response.Content;
            }

            var restError = ReadErrors(response);
            try
            {
                throw new CrmException(restError.Errors.FirstOrDefault()?.Detail);
            }
            catch (System.Exception ex)
            {
                throw new UnknownException(ex.Message, ex);
            }

        }

    }
}
