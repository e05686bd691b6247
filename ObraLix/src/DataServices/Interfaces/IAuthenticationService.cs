using ObraLix.Models.Merchants;
using ObraLix.Models.Users;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObraLix.DataServices.Interfaces
{
    /// <summary>
    /// Sign-in, the signed-in user's merchants and the current one, and the user's settings.
    /// </summary>
    public interface IAuthenticationService
    {
        bool IsAuthenticated { get; }
        string AuthenticatedUsername { get; }
        string AuthorizationToken { get; }
        List<Merchant> MerchantList { get; }
        Merchant CurrentMerchant { get; set; }
        User CurrentUser { get; set; }

        Task<bool> LoginAsync(string userName, string password, string merchantId);
        Task<bool> LogoutAsync();
        /// <summary>
        /// Signs in and returns the user with its access token, or null when refused.
        /// </summary>
        Task<User> GetAuthenticationUser(string username, string password, string pushId);
        Task<IEnumerable<Merchant>> GetMerchantListAsync(string bearToken);
        void SetCurrentMerchant(Merchant merchant);
        void ChangeMerchant(string merchantId);
        Task<bool> GetCurrentMerchantIsFollowingDevice(string deviceId);
        Task<bool> SetCurrentMerchantIsFollowingDevice(string deviceId, bool follow);
        Task<UserData> GetUserData();
        Task<bool> SetUserData(UserData userData);
    }
}
