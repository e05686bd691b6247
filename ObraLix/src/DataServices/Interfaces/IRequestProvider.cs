/*
 * Declares the HTTP calls the data services make: GET and POST variants that differ in how they
 * authorize (plain token, bearer token or none) and in user-agent handling, each giving back the
 * reply as the requested type.
 */
using System.Threading.Tasks;

namespace ObraLix.DataServices.Interfaces
{
    /// <summary>
    /// HTTP calls against the cloud API; see RequestProvider for what each one sends.
    /// </summary>
    public interface IRequestProvider
    {
        /// <summary>
        /// AuthenticationService's constructor sets this to itself.
        /// </summary>
        IAuthenticationService AuthenticationService { get; set; }

        Task<TResult> GetAsync<TResult>(string uri, string token);
        Task<TResult> GetAsyncWithBearerToken<TResult>(string uri, string bearerToken);
        Task<TResult> GetAsyncWithoutAuthorization<TResult>(string uri);
        Task<TResult> PostAsync<TResult>(string uri, TResult data);
        Task<string> PostAsString<TRequest>(string uri, TRequest data);
        /// <summary>
        /// DevicesService posts every data request through this overload, passing the merchant's
        /// auth code.
        /// </summary>
        Task<TResult> PostAsync<TRequest, TResult>(string uri, TRequest data, string authorizationToken = "");
        Task<TResult> PostAsync<TRequest, TResult>(string uri, TRequest data, string userAgent, bool replaceBaseUserAgent = false, string authorizationToken = "");
        Task<TResult> PostAsyncWithBearerToken<TRequest, TResult>(string uri, TRequest data, string userAgent, bool replaceBaseUserAgent, string bearerToken);
    }
}
