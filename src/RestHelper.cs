/*
 * Sends HTTP requests through RestSharp to a host and port, and unwraps JSON replies in the
 * envelope format. GetContent and GetPostContent each build a new client from GetBaseUrl.
 * ProcessResponse deserializes a reply body, checks it with HttpResponseUtils.ParseResponse, and
 * returns the data as a string.
 */
using System;
using System.Collections.Generic;
using RestSharp;
using Frame.Utilities.Helper;
using CoreHelper.Class;

namespace CoreHelper
{
    public class RestHelper
    {
        public static string GetBaseUrl(string ip, int apiPort)
        {
            return string.Format("http://{0}:{1}", ip, apiPort);
        }

        public static IRestResponse GetContent(string ip, int apiPort, string url, Method method = Method.GET)
        {
            string baseUrl = GetBaseUrl(ip, apiPort);

            RestClient restClient = new RestClient(baseUrl);
            RestRequest restRequest = new RestRequest(url, method);
            return restClient.Execute(restRequest);
        }

        public static IRestResponse GetPostContent(string ip, int apiPort, string url, string postJson, Method method = Method.POST)
        {
            string baseUrl = GetBaseUrl(ip, apiPort);

            RestClient restClient = new RestClient(baseUrl);
            RestRequest restRequest = new RestRequest(url, method);
            // The JSON string is sent unchanged as the request body, with content type
            // application/json.
            restRequest.AddParameter("application/json", postJson, ParameterType.RequestBody);
            return restClient.Execute(restRequest);
        }

        public static bool ProcessResponse(string responseStr, out string responseData)
        {
            responseData = "";

            try
            {
                // An empty body or the literal "Not Found" counts as failure before any parsing.
                if (string.IsNullOrEmpty(responseStr) || responseStr == "Not Found")
                    return false;

                Dictionary<string, object> rspTable = JsonUtils.ToObject<Dictionary<string, object>>(responseStr);

                HttpError err;
                object data;

                if (!HttpResponseUtils.ParseResponse(rspTable, out err, out data))
                    return false;

                // A nonzero code marks an error reply, so its data is not returned.
                if (err.Code() != 0)
                    return false;

                if (data != null)
                {
                    responseData = data.ToString();
                }
                else
                    responseData = "";
                return true;
            }
            catch (Exception)
            {
                // Any exception from deserializing or parsing, such as a non-numeric code, becomes
                // false with responseData left empty.
                return false;
            }
        }
    }
}
