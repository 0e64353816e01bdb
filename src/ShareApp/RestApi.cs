/*
 * Generic HTTP helpers. A static method posts a list as JSON with Basic authentication built from
 * the app's stored user name and password, and an instance method reads a fixed address with
 * HttpClient. Both methods turn any exception into a null result.
 */
using System.Net.Http;
using Newtonsoft.Json;
using System.Threading.Tasks;

using System.Net;
using System.Collections.Generic;
using System;
using System.IO;
using System.Text;
using Acr.UserDialogs;

namespace ShareApp
{
    public class RestApi<TResponse> 
    {
        #region RestApi implementations
        /// <summary>
        /// These are read once, when each closed type RestApi&lt;T&gt; is first used, and in field
        /// order, so later changes to the app's credentials are not seen here.
        /// </summary>
        public static string userName = CyleRa.App.userName;
        public static string password = CyleRa.App.password;
        public static string credidentials = userName + ":" + password;
        /// <summary>
        /// Returns the response body, an empty string on a null name, or null on any failure, so
        /// callers must check for null. The work is synchronous despite the async signature.
        /// </summary>
        public static async Task<string> PostAsync(string apiControllerName, List<TResponse> lstTResponse)
        {
            string strReturn = string.Empty;
            try
            {
                // The name is passed straight to WebRequest.Create, so it must be an absolute URL;
                // otherwise Create throws and null is returned.
                if (apiControllerName != null)
                {
                    string responseText = string.Empty;

                    // Example: user "a" and password "b" give "a:b", which is sent as "Basic
                    // YTpi". Non-ASCII characters become '?' before encoding.
                    String encoded = System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(credidentials));
                    string header = "Basic " + encoded;
                    var httpWebRequest = (HttpWebRequest)WebRequest.Create(apiControllerName);
                    httpWebRequest.Headers["Authorization"] = header;
                    httpWebRequest.ContentType = "application/json";
                    httpWebRequest.Method = "POST";

                    var json = JsonConvert.SerializeObject(lstTResponse);

                    // The body must be written before GetResponse, which sends the request and
                    // blocks until the reply arrives.
                    using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                    {
                        streamWriter.Write(json);
                        streamWriter.Flush();
                        streamWriter.Close();
                    }

                    // A non-success status makes GetResponse throw a WebException, so error
                    // replies also return null.
                    var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                    using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                    {
                        strReturn = streamReader.ReadToEnd();
                    }

                }
            }
            catch (System.Exception ex)
            {
                return null;
            }
            return strReturn;
        }

        public async Task<string> GetAsynctask()
        {
            try
            {


                // A new HttpClient is made for each call. The status code is not checked, so an
                // error reply's body is returned as text.
                HttpClient c = new HttpClient();
                return await (await c.GetAsync("http://values-api.example:9000/api/values")).Content.ReadAsStringAsync();
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        #endregion RestApi implementations
    }
}
