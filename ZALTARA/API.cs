using System.Collections.Generic;
using Newtonsoft.Json;
using RestSharp;
using Xamarin.Essentials;

namespace ZALTARA
{
    // The app's calls to its servers.
    public class API
    {
        // GET: the answer's JSON list.
        public static List<T> getdatafromapi<T>(string url, T obj)
        {
            // obj only fixes T; its value is never read.
            RestResponse response = new RestClient().Execute(new RestRequest(url));
            if (response.ErrorException != null)
                throw response.ErrorException;
            // Expects a JSON array. An empty body gives null, not an empty list.
            return JsonConvert.DeserializeObject<List<T>>(response.Content);
        }

        // POST of the JSON: the answer's text.
        public static string Insert_PostMethod(string url, string json)
        {
            var request = new RestRequest(url, Method.Post);
            request.AddStringBody(json, DataFormat.Json);
            RestResponse response = new RestClient().Execute(request);
            if (response.ErrorException != null)
                throw response.ErrorException;
            return response.Content;
        }

        // DELETE: the answer's text in Preferences "Delete", or "" when it failed.
        public static void Delete(string url)
        {
            RestResponse response = new RestClient().Execute(new RestRequest(url, Method.Delete));
            // Callers read this key right after the call. A success with an empty body also stores
            // "", so it reads as failure.
            Preferences.Set("Delete", response.IsSuccessful ? response.Content : "");
        }
    }
}
