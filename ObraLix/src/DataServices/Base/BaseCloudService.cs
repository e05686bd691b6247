/*
 * Wraps a Flurl client bound to one base address to send GETs and form-encoded POSTs,
 * deserializing JSON replies with Newtonsoft settings installed in the constructor. Requests built
 * through GetBaseRequest get a User-Agent naming the platform and app version plus an Accept
 * header. The typed POST methods allow any status, pass the response to HandleResponse, which
 * throws typed exceptions for failures, and then read the JSON body. Those POSTs catch every
 * exception, report it to App Center and return default(TResult), while the GET methods and
 * PostAsString let exceptions reach the caller.
 */
using System;
using System.Net;
using System.Net.Http;
using Flurl;
using Flurl.Http;
using Flurl.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Flurl.Http.Configuration;
using ObraLix.DataServices.Interfaces;

namespace ObraLix.DataServices.Base
{
    public class RequestProvider : IRequestProvider
    {
        private IFlurlClient _flurlClient;

        private string _apiPath;

        /// <summary>
        /// Must be assigned before the three-argument PostAsync is called with a non-empty token,
        /// since that path reads CurrentMerchant from it.
        /// </summary>
        public IAuthenticationService AuthenticationService { get; set; }

        public RequestProvider(string apiPath)
        {
            _apiPath = apiPath;
            // Every request made through this client times out after 4 seconds, and each uri
            // passed in is appended to apiPath.
            _flurlClient = new FlurlClient(apiPath)
                .WithTimeout(TimeSpan.FromSeconds(4));
            
            // Applies camel-case property names, ISO dates converted to local time, and omission
            // of null values when serializing.
            var serializerSettings = new JsonSerializerSettings
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver(),
                DateTimeZoneHandling = Newtonsoft.Json.DateTimeZoneHandling.Local,
                DateFormatHandling = DateFormatHandling.IsoDateFormat,
                NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore
            };

            // Newtonsoft consults EventConverter for every type that the converter reports it can
            // handle.
            serializerSettings.Converters.Add(new EventConverter());

            // FlurlHttp.Configure changes Flurl's global settings rather than only _flurlClient,
            // so each new RequestProvider replaces the serializer there.
            FlurlHttp.Configure(c => {
                c.JsonSerializer = new NewtonsoftJsonSerializer(serializerSettings);
            });
        }

        /// <summary>
        /// The token is sent verbatim as the Authorization header, so the caller supplies any
        /// scheme prefix; an empty token adds no header. Without AllowAnyHttpStatus, Flurl throws
        /// on a failing status and nothing here catches it.
        /// </summary>
        public async Task<TResult> GetAsync<TResult>(string uri, string token)
        {
            var request = GetBaseRequest(uri);

            if (!string.IsNullOrEmpty(token))
            {
                request = request.WithHeader("Authorization", token);
            }

            var response = request.GetAsync();

            return await response.ReceiveJson<TResult>();
        }

        /// <summary>
        /// Sends the token as an Authorization Bearer header. This skips GetBaseRequest, so no
        /// User-Agent or Accept header is added.
        /// </summary>
        public async Task<TResult> GetAsyncWithBearerToken<TResult>(string uri, string bearerToken)
        {
            var request = _flurlClient.Request(uri).WithOAuthBearerToken(bearerToken);
            return await request.GetJsonAsync<TResult>();
        }

        /// <summary>
        /// Binds to the overload whose third parameter is authorizationToken, because C# prefers
        /// the candidate that needs no omitted optional arguments. The empty string means no
        /// Authorization header is sent.
        /// </summary>
        public Task<TResult> PostAsync<TResult>(string uri, TResult data)
        {
            return this.PostAsync<TResult, TResult>(uri, data, "");
        }

        /// <summary>
        /// Form-encodes data and returns the raw body text. It has no status check or catch, so a
        /// Flurl exception for a failing status reaches the caller.
        /// </summary>
        public async Task<string> PostAsString<TRequest>(string uri, TRequest data)
        {
            var request = GetBaseRequest(uri);
            var response = request.PostUrlEncodedAsync(data);
            return await response.ReceiveString();
        }

        /// <summary>
        /// Combines the platform name and OS version from Xamarin.Essentials with the app version
        /// and build number into one header value.
        /// </summary>
        private string GetBaseUserAgent()
        {
            return string.Format("platform:{0} {1} app-info:Nebular {2} build #{3}",
                DeviceInfo.Platform,
                DeviceInfo.VersionString,
                AppInfo.VersionString,
                AppInfo.BuildString);
        }

        /// <summary>
        /// This is the common starting point for GetAsync, GetAsyncWithoutAuthorization,
        /// PostAsString and the three-argument PostAsync.
        /// </summary>
        private IFlurlRequest GetBaseRequest(string uri)
        {
            return _flurlClient
                .Request(uri)
                .WithHeader("User-Agent", GetBaseUserAgent())
                .WithHeader("Accept", "application/json");
        }

        public async Task<TResult> PostAsync<TRequest, TResult>(string uri, TRequest data, string authorizationToken = "")
        {
            try
            {
                var request = GetBaseRequest(uri);

                // The token is only tested for being non-empty; the header value is read from
                // AuthenticationService.CurrentMerchant.AuthCode. A null service or merchant
                // throws here and ends in the catch below.
                if (!string.IsNullOrEmpty(authorizationToken))
                {
                    request = request.WithHeader("Authorization", AuthenticationService.CurrentMerchant.AuthCode);
                }

                // AllowAnyHttpStatus stops Flurl from throwing on error codes, so HandleResponse
                // can classify them instead.
                var response = request.AllowAnyHttpStatus().PostUrlEncodedAsync(data);

                var webResponse = await response;
                // On a failing status this throws before the body is parsed, and the catch
                // converts the exception into default(TResult).
                await HandleResponse<TResult>(webResponse);

                // The response task has already completed, so awaiting it again inside ReceiveJson
                // only deserializes the body.
                return await response.ReceiveJson<TResult>();
            }
            catch (Exception ex)
            {
                // Every error, including timeouts and authentication failures, is reported and
                // swallowed. Callers must therefore treat a null or zero result as failure.
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                return default(TResult);
            }
        }

        /// <summary>
        /// Follows the same flow as the overload above. The caller's userAgent is appended after
        /// the base string and a space, or used alone when replaceBaseUserAgent is true, and
        /// authorizationToken itself becomes the Authorization header.
        /// </summary>
        public async Task<TResult> PostAsync<TRequest, TResult>(string uri, TRequest data, string userAgent, bool replaceBaseUserAgent = false, string authorizationToken = "")
        {
            try
            {
                var finalUserAgent = "";

                if (!replaceBaseUserAgent)
                {
                    finalUserAgent = GetBaseUserAgent() + " ";
                }

                finalUserAgent += userAgent;

                var request = _flurlClient
                .Request(uri)
                .WithHeader("User-Agent", finalUserAgent)
                .WithHeader("Accept", "application/json");

                if (!string.IsNullOrEmpty(authorizationToken))
                {
                    request = request.WithHeader("Authorization", authorizationToken);
                }

                var response = request.AllowAnyHttpStatus().PostUrlEncodedAsync(data);

                var webResponse = await response;

                await HandleResponse<TResult>(webResponse);

                return await response.ReceiveJson<TResult>();
            }
            catch (Exception ex)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                return default(TResult);
            }
        }

        /// <summary>
        /// Post async with bearer authentication
        /// </summary>
        public async Task<TResult> PostAsyncWithBearerToken<TRequest, TResult>(string uri, TRequest data, string userAgent, bool replaceBaseUserAgent, string bearerToken)
        {
            try
            {
                var finalUserAgent = "";

                if (!replaceBaseUserAgent)
                {
                    finalUserAgent = GetBaseUserAgent() + " ";
                }

                finalUserAgent += userAgent;

                var request = _flurlClient
                .Request(uri)
                .WithHeader("Accept", "application/json")
                .WithOAuthBearerToken(bearerToken);

                // The header is skipped only when the base string was dropped and userAgent is
                // null or empty.
                if (!string.IsNullOrEmpty(finalUserAgent))
                {
                    request = request.WithHeader("User-Agent", finalUserAgent);
                }

                var response = request.AllowAnyHttpStatus().PostUrlEncodedAsync(data);

                var webResponse = await response;

                await HandleResponse<TResult>(webResponse);

                return await response.ReceiveJson<TResult>();
            }
            catch (Exception ex)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                return default(TResult);
            }
        }

        /// <summary>
        /// Behaves like GetAsync with an empty token: only the base headers are sent, and failing
        /// statuses throw from Flurl.
        /// </summary>
        public async Task<TResult> GetAsyncWithoutAuthorization<TResult>(string uri)
        {
            var request = GetBaseRequest(uri);

            var response = request.GetAsync();
            return await response.ReceiveJson<TResult>();
        }

        /// <summary>
        /// Reads the body before throwing so the exception's Content carries the server's error
        /// text. 401 and 403 become ServiceAuthenticationException, and every other failure becomes
        /// ServiceErrorException.
        /// </summary>
        private async Task HandleResponse<TResult>(HttpResponseMessage response)
        {
            if (!response.IsSuccessStatusCode)
            {
                var fullErrorString = await response.Content.ReadAsStringAsync();
                if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new ServiceAuthenticationException(fullErrorString);
                }
                else
                {
                    throw new ServiceErrorException(fullErrorString);
                }
            }
        }
    }

    /// <summary>
    /// JSON envelope whose properties map to lowercase or snake_case keys through explicit property
    /// names.
    /// </summary>
    public class Result
    {
        #region members

        [JsonProperty(PropertyName = "status")]
        public string Status { get; set; }

        [JsonProperty(PropertyName = "transaction_id")]
        public string TransactionID { get; set; }

        [JsonProperty(PropertyName = "guid")]
        public string GUID { get; set; }

        [JsonProperty(PropertyName = "action")]
        public string Action { get; set; }

        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }

        [JsonProperty(PropertyName = "uuid")]
        public string UUID { get; set; }

        #endregion
    }

    /// <summary>
    /// Content holds the error body. Message stays the default text because no message is passed to
    /// the base constructor.
    /// </summary>
    public class ServiceAuthenticationException : Exception
    {
        public string Content { get; }

        public ServiceAuthenticationException()
        {
        }

        public ServiceAuthenticationException(string content)
        {
            Content = content;
        }
    }

    public class ServiceErrorException : Exception
    {
        public string Content { get; }

        public ServiceErrorException()
        {
        }

        public ServiceErrorException(string content)
        {
            Content = content;
        }
    }
}
