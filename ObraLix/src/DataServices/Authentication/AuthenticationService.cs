/*
 * Handles sign-in and the session that follows it. LoginAsync posts the credentials, stores the
 * returned user, username and access token, then fetches the merchant list with that token and
 * picks a current merchant. Every session property reads from or writes to ISettingsService, so
 * this class holds no session state of its own beyond its two collaborators. The follow, user-data
 * and logout calls then send the stored token as a bearer token, so they need a completed login
 * first.
 */
using ObraLix.DataServices.Base;
using ObraLix.DataServices.Interfaces;
using ObraLix.Helpers;
using ObraLix.Models.Merchants;
using ObraLix.Models.Users;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ObraLix.DataServices.Authentication
{
    /// <summary>
    /// Signs in against the cloud API and keeps the session (user, token, merchants, current
    /// merchant) through ISettingsService, so it outlives the app.
    /// </summary>
    public class AuthenticationService : IAuthenticationService
    {
        private readonly IRequestProvider _requestProvider;
        private readonly ISettingsService _settingsService;

        public AuthenticationService(IRequestProvider requestProvider, ISettingsService settingsService)
        {
            _requestProvider = requestProvider;
            _settingsService = settingsService;
            // Hands the request provider a reference back to this service, so the provider must be
            // built before this class and passed in.
            _requestProvider.AuthenticationService = this;
        }

        /// <summary>
        /// A null or empty stored token counts as signed out.
        /// </summary>
        public bool IsAuthenticated => !string.IsNullOrEmpty(_settingsService.AuthorizationToken);

        public string AuthenticatedUsername => _settingsService.Username;

        public string AuthorizationToken => _settingsService.AuthorizationToken;

        /// <summary>
        /// A missing stored list gives a new empty list on each read, so adding to it stores
        /// nothing.
        /// </summary>
        public List<Merchant> MerchantList => _settingsService.MerchantList ?? new List<Merchant>();

        public Merchant CurrentMerchant
        {
            get => _settingsService.CurrentMerchant;
            set => _settingsService.CurrentMerchant = value;
        }

        public User CurrentUser
        {
            get => _settingsService.CurrentUser;
            set => _settingsService.CurrentUser = value;
        }

        public async Task<bool> LoginAsync(string userName, string password, string merchantId)
        {
            // The push id is null here, so the stored user has no PushId and LogoutAsync later
            // sends a null DeviceId.
            var user = await GetAuthenticationUser(userName, password, null);
            if (user == null)
                return false;

            // Uses the new user's token directly; GetAuthenticationUser has already stored the
            // same token as AuthorizationToken.
            var merchants = (await GetMerchantListAsync(user.AccessToken)).ToList();
            // Matches on MerchantId, while ChangeMerchant matches on Id. Example: with merchants A
            // (MerchantId "7") and B (MerchantId "9"), "9" picks B, and "5" or null falls back to
            // A. An empty list makes the current merchant null.
            SetCurrentMerchant(merchants.FirstOrDefault(m => m.MerchantId == merchantId) ?? merchants.FirstOrDefault());
            return true;
        }

        /// <summary>
        /// Clears the kept session whatever the server answers.
        /// </summary>
        public async Task<bool> LogoutAsync()
        {
            // The null-conditionals let logout run with no stored user; email and device id are
            // then sent as null.
            var request = new LogoutRequest { Email = CurrentUser?.UserData?.Email, DeviceId = CurrentUser?.PushId };
            // Sent before the settings are cleared, so the stored token is still there to
            // authorize the call.
            var response = await _requestProvider.PostAsyncWithBearerToken<LogoutRequest, LogoutResponse>("api/logout", request, "", false, AuthorizationToken);
            _settingsService.RemoveAll();
            // The result only reports whether the server answered; the session has already been
            // cleared either way.
            return response != null;
        }

        public async Task<User> GetAuthenticationUser(string username, string password, string pushId)
        {
            // No token is sent here; the path is relative, unlike the GET paths built with Uri.
            var user = await _requestProvider.PostAsync<AuthenticationRequest, User>("api/login", new AuthenticationRequest { email = username, password = password });
            if (user == null)
                return null;

            // The user is stored first, then the username and token; the username kept is the one
            // typed in, not one read from the response.
            user.PushId = pushId;
            CurrentUser = user;
            _settingsService.Username = username;
            _settingsService.AuthorizationToken = user.AccessToken;
            return user;
        }

        public async Task<IEnumerable<Merchant>> GetMerchantListAsync(string bearToken)
        {
            // Whatever comes back is stored, including null; MerchantList then falls back to an
            // empty list.
            var merchants = await _requestProvider.GetAsyncWithBearerToken<List<Merchant>>(Uri("api/merchants"), bearToken);
            _settingsService.MerchantList = merchants;
            return merchants;
        }

        public void SetCurrentMerchant(Merchant merchant)
        {
            CurrentMerchant = merchant;
        }

        /// <summary>
        /// Makes current the user's merchant with that id; an unknown id leaves the current one.
        /// </summary>
        public void ChangeMerchant(string merchantId)
        {
            // Looks only among the stored merchants, so an id from a merchant not in the list
            // changes nothing.
            var merchant = MerchantList.FirstOrDefault(m => m.Id == merchantId);
            // Skips the write when that merchant is already current; with no current merchant, any
            // match becomes current.
            if (merchant != null && merchant.Id != CurrentMerchant?.Id)
                SetCurrentMerchant(merchant);
        }

        public async Task<bool> GetCurrentMerchantIsFollowingDevice(string deviceId)
        {
            // Needs CurrentMerchant set, since FollowUri reads its Id.
            var response = await _requestProvider.GetAsyncWithBearerToken<BoolResponse>(FollowUri(deviceId), AuthorizationToken);
            return response.Result;
        }

        public async Task<bool> SetCurrentMerchantIsFollowingDevice(string deviceId, bool follow)
        {
            // Example: follow true, merchant Id "m1", device "d2" gives
            // "api/merchants/m1/follow/d2"; false gives ".../unfollow/d2". The request body is an
            // empty MerchantFollowDeviceRequest.
            var uri = $"api/merchants/{CurrentMerchant.Id}/{(follow ? "follow" : "unfollow")}/{deviceId}";
            var response = await _requestProvider.PostAsyncWithBearerToken<MerchantFollowDeviceRequest, BoolResponse>(uri, new MerchantFollowDeviceRequest(), "", false, AuthorizationToken);
            // No response counts as false.
            return response?.Result ?? false;
        }

        public Task<UserData> GetUserData()
        {
            return _requestProvider.GetAsyncWithBearerToken<UserData>(Uri("api/user"), AuthorizationToken);
        }

        public async Task<bool> SetUserData(UserData userData)
        {
            // Only the three notification settings are posted; userData and its UserSettings must
            // not be null.
            var settings = userData.UserSettings;
            var request = new UserSettingsRequest
            {
                ReceiveNotificationsMode = settings.ReceiveNotificationsMode,
                ReceiveNotificationsByPush = settings.ReceiveNotificationsByPush,
                ReceiveNotificationsByEmail = settings.ReceiveNotificationsByEmail
            };
            var response = await _requestProvider.PostAsyncWithBearerToken<UserSettingsRequest, BaseResultResponse>("api/user/settings", request, "", false, AuthorizationToken);
            return response != null;
        }

        private string FollowUri(string deviceId) => Uri($"api/merchants/{CurrentMerchant.Id}/follow/{deviceId}");

        /// <summary>
        /// The GET calls take a complete URL; the POST calls a path under the API root.
        /// </summary>
        private static string Uri(string path) => AppSettings.ApiUrl.TrimEnd('/') + "/" + path;
    }
}
