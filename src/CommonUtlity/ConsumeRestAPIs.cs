/*
 * Thin JSON-over-HTTP client for the app's web API, generic over the payload type TResponse. Every
 * call builds the URL as App.WebApiBaseUrl followed by a controller name, adds a Basic
 * Authorization header built from the static credidentials string, and serializes or parses with
 * Newtonsoft.Json. Most methods use HttpWebRequest; GetAsyncById and DeleteAsync use HttpClient.
 * Failures mostly return a fallback (false, 0, null, an empty string or the caller's own object)
 * instead of throwing; DeleteAsync has no try/catch.
 */
using MeldaNix.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace CyleRa.CommonUtlity
{
    public class ConsumeRestAPIs<TResponse>
    {
        /// <summary>
        /// GETs a single JSON boolean. An empty body or any exception, including a non-success
        /// status that makes GetResponse throw, yields false.
        /// </summary>
        public static bool GetValueForAppleReviewer(string apiControllerName)
        {
            bool ObjAppleLiveMessageModel = false;
            try
            {
                string RequestData = string.Empty;
                // Example: credentials "u:p" become the ASCII bytes of that text and then "dTpw",
                // giving the header "Basic dTpw". Characters outside ASCII are encoded as '?'.
                string encoded = System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(credidentials));
                var AuthHeader = "Basic" + " " + encoded;
                String apidecoded = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(encoded));
                // The controller name is appended with no separator, so any slash, route segment
                // or query string must already be part of one of the two strings.
                var request = (HttpWebRequest)WebRequest.Create(App.WebApiBaseUrl + apiControllerName);
                request.Headers["Authorization"] = AuthHeader;
                request.Accept = "application/json";
                request.Method = "GET";
                // GetResponse blocks and throws WebException on non-success status codes, so only
                // 2xx bodies reach the parser.
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    using (var stream = response.GetResponseStream())
                    {
                        using (var reader = new StreamReader(stream))
                        {
                            RequestData = reader.ReadToEnd();
                            if (!string.IsNullOrEmpty(RequestData))
                            {
                                // Accepts the JSON literals true and false. A body such as an HTML
                                // error page throws, is caught, and gives false.
                                ObjAppleLiveMessageModel = JsonConvert.DeserializeObject<bool>(RequestData);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
            }
            return ObjAppleLiveMessageModel;
        }
        /// <summary>
        /// A generic class keeps a separate copy of its static fields for each TResponse. These
        /// initializers run in textual order before that closed type is first used, so
        /// credidentials is fixed at that moment from App.userName and App.password, and later
        /// changes to those values are not seen.
        /// </summary>
        public static string userName = App.userName;
        public static string password = App.password;
        /// <summary>
        /// User name and password are joined with a colon, the form Basic authentication expects.
        /// </summary>
        public static string credidentials = userName + ":" + password;

        /// <summary>
        /// Same GET-and-parse flow as GetAsync: null on an empty body or any failure, and the
        /// exception is discarded. There is no await, so the whole request runs on the caller's
        /// thread before the Task is returned.
        /// </summary>
        public async static Task<List<TResponse>> GetCartItems(string apiControllerName)
        {
            List<TResponse> ResponseData = null;
            try
            {
                string RequestData = string.Empty;
                string encoded = System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(credidentials));
                var AuthHeader = "Basic" + " " + encoded;
                String apidecoded = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(encoded));
                var request = (HttpWebRequest)WebRequest.Create(App.WebApiBaseUrl + apiControllerName);
                request.Headers["Authorization"] = AuthHeader;
                request.Accept = "application/json";
                request.Method = "GET";
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    using (var stream = response.GetResponseStream())
                    {
                        using (var reader = new StreamReader(stream))
                        {
                            RequestData = reader.ReadToEnd();
                            if (!string.IsNullOrEmpty(RequestData))
                            {
                                // A body of JSON null also gives null, the same as a failure.
                                ResponseData = JsonConvert.DeserializeObject<List<TResponse>>(RequestData);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
            }
            return ResponseData;
        }
        /// <summary>
        /// GETs a JSON array and parses it into List&lt;TResponse&gt;. Callers must treat null as
        /// "nothing or failed", because an empty array parses to an empty list instead.
        /// </summary>
        public async static Task<List<TResponse>> GetAsync(string apiControllerName)
        {
            List<TResponse> ResponseData = null;
            try
            {
                string RequestData = string.Empty;
                string encoded = System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(credidentials));
                var AuthHeader = "Basic" + " " + encoded;
                String apidecoded = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(encoded));
                var request = (HttpWebRequest)WebRequest.Create(App.WebApiBaseUrl + apiControllerName);
                request.Headers["Authorization"] = AuthHeader;
                request.Accept = "application/json";
                request.Method = "GET";
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    using (var stream = response.GetResponseStream())
                    {
                        using (var reader = new StreamReader(stream))
                        {
                            RequestData = reader.ReadToEnd();
                            if (!string.IsNullOrEmpty(RequestData))
                            {
                                // A single JSON object instead of an array throws while parsing
                                // and ends up as null.
                                ResponseData = JsonConvert.DeserializeObject<List<TResponse>>(RequestData);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
            }
            return ResponseData;
        }
        /// <summary>
        /// Behaves the same as GetAsync; only the name differs.
        /// </summary>
        public async static Task<List<TResponse>> GetbannerAsync(string apiControllerName)
        {
            List<TResponse> ResponseData = null;
            try
            {
                string RequestData = string.Empty;
                string encoded = System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(credidentials));
                var AuthHeader = "Basic" + " " + encoded;
                String apidecoded = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(encoded));
                var request = (HttpWebRequest)WebRequest.Create(App.WebApiBaseUrl + apiControllerName);
                request.Headers["Authorization"] = AuthHeader;
                request.Accept = "application/json";
                request.Method = "GET";
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    using (var stream = response.GetResponseStream())
                    {
                        using (var reader = new StreamReader(stream))
                        {
                            RequestData = reader.ReadToEnd();
                            if (!string.IsNullOrEmpty(RequestData))
                            {
                                ResponseData = JsonConvert.DeserializeObject<List<TResponse>>(RequestData);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
            }
            return ResponseData;
        }
        /// <summary>
        /// Expects a bare JSON integer. A failure also returns 0, so a real count of zero and an
        /// unreachable server look the same to the caller.
        /// </summary>
        public async static Task<int> GetItemCount(string apiControllerName)
        {
            int ResponseData = 0;
            try
            {
                string RequestData = string.Empty;
                string encoded = System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(credidentials));
                var AuthHeader = "Basic" + " " + encoded;
                String apidecoded = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(encoded));
                var request = (HttpWebRequest)WebRequest.Create(App.WebApiBaseUrl + apiControllerName);
                request.Headers["Authorization"] = AuthHeader;
                request.Accept = "application/json";
                request.Method = "GET";
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    using (var stream = response.GetResponseStream())
                    {
                        using (var reader = new StreamReader(stream))
                        {
                            RequestData = reader.ReadToEnd();
                            if (!string.IsNullOrEmpty(RequestData))
                            {
                                ResponseData = JsonConvert.DeserializeObject<int>(RequestData);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
            }
            return ResponseData;
        }
        /// <summary>
        /// PUTs the whole list as one JSON array and expects a JSON boolean back. Unlike most
        /// methods here, a failure is logged through AppErrorLogManagementViewModel under fixed
        /// source names before false is returned.
        /// </summary>
        public static bool PutAllAsync(string apiControllerName, int id, List<TResponse> objTResponse)
        {
            bool strResponse = false;
            var RequestData = string.Empty;
            try
            {
                string encoded = System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(credidentials));
                var AuthHeader = "Basic" + " " + encoded;
                var request = (HttpWebRequest)WebRequest.Create(App.WebApiBaseUrl + apiControllerName);
                request.Headers["Authorization"] = AuthHeader;
                request.ContentType = "application/json";
                request.Method = "PUT";
                string json = JsonConvert.SerializeObject(objTResponse);
                // The request stream must be fully written and closed before GetResponse sends the
                // request, which is why all writing finishes inside this block.
                using (StreamWriter streamWriter = new StreamWriter(request.GetRequestStream()))
                {
                    streamWriter.Write(json);
                    streamWriter.Flush();
                    streamWriter.Close();
                }
                var response = (HttpWebResponse)request.GetResponse();
                using (var streamReader = new StreamReader(response.GetResponseStream()))
                {
                    // The reply is read to the end and parsed as a boolean; anything else throws
                    // into the catch and false is returned.
                    strResponse = JsonConvert.DeserializeObject<bool>(streamReader.ReadToEnd());
                }
            }
            catch (Exception ex)
            {
                AppErrorLogManagementViewModel.ApplicationError("RestClient","PutAllAsync", ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
            return strResponse;
        }
        /// <summary>
        /// Returns the object that was passed in when the body is empty or the call fails, so the
        /// argument doubles as the fallback value.
        /// </summary>
        public static TResponse GetitemDetailById(string apiControllerName, TResponse objTResponse)
        {
            try
            {
                string RequestData = string.Empty;
                string encoded = System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(credidentials));
                var AuthHeader = "Basic" + " " + encoded;
                String apidecoded = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(encoded));
                var request = (HttpWebRequest)WebRequest.Create(App.WebApiBaseUrl + apiControllerName);
                request.Headers["Authorization"] = AuthHeader;
                request.Accept = "application/json";
                request.Method = "GET";
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    using (var stream = response.GetResponseStream())
                    {
                        using (var reader = new StreamReader(stream))
                        {
                            RequestData = reader.ReadToEnd();
                            if (!string.IsNullOrEmpty(RequestData))
                            {
                                // A body of JSON null replaces the argument with null when
                                // TResponse is a reference type, while an empty body keeps the
                                // argument.
                                objTResponse = JsonConvert.DeserializeObject<TResponse>(RequestData);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
            }
            return objTResponse;
        }
        /// <summary>
        /// The id string is passed to HttpClient.GetAsync as the whole request URI.
        /// App.WebApiBaseUrl is not prepended and no base address is set, so it has to be absolute.
        /// On a non-success status or an exception, the passed-in responseData comes back
        /// unchanged.
        /// </summary>
        public async static Task<TResponse> GetAsyncById(string id, TResponse responseData)
        {
            var respones = string.Empty;
            var client = new HttpClient();
            client.Timeout.Add(new TimeSpan(0, 0, 30));
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(credidentials)));
            try
            {
                HttpResponseMessage responseMessage = await client.GetAsync(id);
                // Only 2xx replies are parsed. Unlike HttpWebRequest, HttpClient does not throw on
                // error status codes.
                if (responseMessage.IsSuccessStatusCode)
                {
                    responseData = JsonConvert.DeserializeObject<TResponse>(responseMessage.Content.ReadAsStringAsync().Result);
                }
            }
            catch (Exception ex)
            {
            }
            return responseData;
        }
        /// <summary>
        /// POSTs the list as a JSON array and returns the raw reply text unparsed. An empty string
        /// means the call failed or the server sent nothing.
        /// </summary>
        public async static Task<string> PostAsync(string apiControllerName, List<TResponse> lstTResponse)
        {
            var respones = string.Empty;
            try
            {
                var requestData = string.Empty;
                string encoded = System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(credidentials));
                var AuthHeader = "Basic" + " " + encoded;
                var request = (HttpWebRequest)WebRequest.Create(App.WebApiBaseUrl + apiControllerName);
                request.Headers["Authorization"] = AuthHeader;
                request.ContentType = "application/json";
                request.Method = "POST";
                string json = JsonConvert.SerializeObject(lstTResponse);
                using (StreamWriter streamWriter = new StreamWriter(request.GetRequestStream()))
                {
                    streamWriter.Write(json);
                    streamWriter.Flush();
                    streamWriter.Close();
                }
                // The body is returned as it came, so a reply that is a JSON string keeps its
                // quotes.
                using (StreamReader NewReader = new StreamReader(((HttpWebResponse)request.GetResponse()).GetResponseStream()))
                {
                    return NewReader.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
            }
            return respones;
        }
        /// <summary>
        /// This is the upload path UserBrowsingData uses. It returns true only when the reply
        /// parses to the JSON value true; a false body, a non-success status, an unparsable body or
        /// any other exception all give false.
        /// </summary>
        public async static Task<bool> PostAsyncData(string apiControllerName, List<TResponse> lstTResponse)
        {
            var respones = string.Empty;
            var strResponse = false;
            try
            {
                var requestData = string.Empty;
                string encoded = System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(credidentials));
                var AuthHeader = "Basic" + " " + encoded;
                var request = (HttpWebRequest)WebRequest.Create(App.WebApiBaseUrl + apiControllerName);
                request.Headers["Authorization"] = AuthHeader;
                request.ContentType = "application/json";
                request.Method = "POST";
                string json = JsonConvert.SerializeObject(lstTResponse);
                using (StreamWriter streamWriter = new StreamWriter(request.GetRequestStream()))
                {
                    streamWriter.Write(json);
                    streamWriter.Flush();
                    streamWriter.Close();
                }
                using (StreamReader NewReader = new StreamReader(((HttpWebResponse)request.GetResponse()).GetResponseStream()))
                {
                    strResponse = JsonConvert.DeserializeObject<bool>(NewReader.ReadToEnd());
                    return strResponse;
                }
            }
            catch (Exception ex)
            {
            }
            return strResponse;
        }
        /// <summary>
        /// PUTs one serialized object and returns the server's reply parsed as TResponse. On
        /// failure the original object is returned, so the caller cannot tell an unchanged echo
        /// from an error.
        /// </summary>
        public async static Task<TResponse> PutAsync(string apiControllerName, int id, TResponse objTResponse)
        {
            var respones = string.Empty;
            try
            {
                var requestData = string.Empty;
                string encoded = System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(credidentials));
                var AuthHeader = "Basic" + " " + encoded;
                var request = (HttpWebRequest)WebRequest.Create(App.WebApiBaseUrl + apiControllerName);
                request.Headers["Authorization"] = AuthHeader;
                request.ContentType = "application/json";
                request.Method = "PUT";
                string json = JsonConvert.SerializeObject(objTResponse);
                using (var streamWriter = new StreamWriter(request.GetRequestStream()))
                {
                    streamWriter.Write(json);
                    streamWriter.Flush();
                    streamWriter.Close();
                }
                using (StreamReader streamReader = new StreamReader(((HttpWebResponse)request.GetResponse()).GetResponseStream()))
                {
                    objTResponse = JsonConvert.DeserializeObject<TResponse>(streamReader.ReadToEnd());
                    return objTResponse;
                }
            }
            catch (Exception ex)
            {
            }
            return objTResponse;
        }
        /// <summary>
        /// The URL is base + controller + id with nothing between them; for example, controller
        /// "Cart/" and id 5 give ".../Cart/5". Network exceptions reach the caller, while a
        /// non-success status just returns false.
        /// </summary>
        public async static Task<bool> DeleteAsync(string apiControllerName, int id, TResponse t)
        {
            var client = new HttpClient
            {
                DefaultRequestHeaders =
                {
                    Authorization = new AuthenticationHeaderValue("Basic", System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(credidentials)))
                }
            };
            return (await client.DeleteAsync(App.WebApiBaseUrl + apiControllerName + id.ToString())).IsSuccessStatusCode;
        }
        /// <summary>
        /// Posts error log entries. A failed post is dropped: logging it would post it again.
        /// </summary>
        public static bool PostAppErrorLog(string apiControllerName, List<TResponse> objTResponse)
        {
            bool strResponse = false;
            var RequestData = string.Empty;
            try
            {
                // Uses the same Basic credentials as every other call, so if those are rejected
                // the log post fails as well.
                string encoded = System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(credidentials));
                var AuthHeader = "Basic" + " " + encoded;
                var request = (HttpWebRequest)WebRequest.Create(App.WebApiBaseUrl + apiControllerName);
                request.Headers["Authorization"] = AuthHeader;
                request.ContentType = "application/json";
                request.Method = "Post";
                string json = JsonConvert.SerializeObject(objTResponse);
                using (StreamWriter streamWriter = new StreamWriter(request.GetRequestStream()))
                {
                    streamWriter.Write(json);
                    streamWriter.Flush();
                    streamWriter.Close();
                }
                var response = (HttpWebResponse)request.GetResponse();
                using (var streamReader = new StreamReader(response.GetResponseStream()))
                {
                    strResponse = JsonConvert.DeserializeObject<bool>(streamReader.ReadToEnd());
                }
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
            }
            return strResponse;
        }
        /// <summary>
        /// POSTs a single object rather than a list and returns the reply parsed as the same type.
        /// On failure the argument is returned as given.
        /// </summary>
        public async static Task<TResponse> PostObjectDataAsync(string apiControllerName, TResponse objTResponse)
        {
            var respones = string.Empty;
            try
            {
                var requestData = string.Empty;
                string encoded = System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(credidentials));
                var AuthHeader = "Basic" + " " + encoded;
                var request = (HttpWebRequest)WebRequest.Create(App.WebApiBaseUrl + apiControllerName);
                request.Headers["Authorization"] = AuthHeader;
                request.ContentType = "application/json";
                request.Method = "POST";
                string json = JsonConvert.SerializeObject(objTResponse);
                using (StreamWriter streamWriter = new StreamWriter(request.GetRequestStream()))
                {
                    streamWriter.Write(json);
                    streamWriter.Flush();
                    streamWriter.Close();
                }
                using (StreamReader NewReader = new StreamReader(((HttpWebResponse)request.GetResponse()).GetResponseStream()))
                {
                    string resultString = NewReader.ReadToEnd();
                    objTResponse = JsonConvert.DeserializeObject<TResponse>(resultString);
                    return objTResponse;
                }
            }
            catch (Exception ex)
            {
            }
            return objTResponse;
        }
    }
}
