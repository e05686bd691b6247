/*
 * Stands in for the authentication service using fixed in-memory data and no network calls. Login
 * state lives in one static flag shared by every instance. LoginAsync sets that flag and
 * IsAuthenticated reads it back, while LogoutAsync clears it. The merchant list is rebuilt on
 * every read, and CurrentMerchant falls back to its first entry until a merchant is set. The
 * device-following and user-data calls return fixed results and store nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using ObraLix.DataServices.Interfaces;
using ObraLix.Models.Merchants;
using ObraLix.Models.Users;

namespace ObraLix.DataServices.Fake
{
    public class FakeAuthenticationService : IAuthenticationService
    {

        /// <summary>
        /// Static, so a login or logout on any instance changes IsAuthenticated for all of them. It
        /// starts true, so a new instance reports signed in before any login.
        /// </summary>
        private static bool AuthSucceded = true;

        /// <summary>
        /// CurrentUser and GetAuthenticationUser both hand out this same object, whatever
        /// credentials are passed.
        /// </summary>
        public User _currentUser = new User
        {
            UserData = new UserData
            {
                Id = "1",
                Name = "Jane Doe",
                Surname = "Doe",
                Email = "jane.doe@mail.example",
                Language = "es",
            },
            AccessToken = "<ACCESS_TOKEN>",
            ExpirationTime = 1553345698
        };



        public bool IsAuthenticated => AuthSucceded;

        public string AuthenticatedUsername => "Jane Doe";

        Merchant _currentMerchant;

        /// <summary>
        /// Builds a new list on every read, so edits to the returned list or its merchants are lost
        /// on the next read.
        /// </summary>
        public List<Merchant> MerchantList =>
            new List<Merchant>
            {
                new Merchant { Id = "1", MerchantId = "123456", Name = "Northbake (Downtown)" },
                new Merchant { Id = "2", MerchantId = "765432", Name = "Northbake (Uptown)" },
                new Merchant { Id = "3", MerchantId = "1046738282", Name = "Southcafe", AuthCode = "<AUTH_CODE>" },

            };

        public string AuthorizationToken => "";

        public Merchant CurrentMerchant
        {
            get
            {
                // Until a merchant is set, or after null is set, this returns the first merchant
                // of a freshly built list, the one with Id "1".
                return _currentMerchant ?? MerchantList.First();
            }
            set
            {
                _currentMerchant = value;
            }
        }

        public User CurrentUser
        {
            get { return _currentUser; }
            set { _currentUser = value; }
        }

        public Task<bool> LogoutAsync()
        {
            AuthSucceded = false;
            return Task.FromResult(false);
        }

        /// <summary>
        /// Password and merchantId are ignored. The name "aaa" yields true; any other name, null
        /// included, yields false and also signs out.
        /// </summary>
        public Task<bool> LoginAsync(string userName, string password, string merchantId)
        {
            var result = false;
            if (userName == "aaa")
            {
                result = true;
            }
            AuthSucceded = result;
            return Task.FromResult(result);
        }

        public Task<User> GetAuthenticationUser(string username, string password, string pushId)
        {
            return Task.FromResult(_currentUser);
        }

        public Task<IEnumerable<Merchant>> GetMerchantListAsync(string bearToken)
        {
            return Task.FromResult<IEnumerable<Merchant>>(MerchantList.OrderBy(x => x.Id));
        }

        public void SetCurrentMerchant(Merchant merchant)
        {
            CurrentMerchant = merchant;
        }

        public void ChangeMerchant(string merchantId)
        {
        }

        public Task<bool> GetCurrentMerchantIsFollowingDevice(string deviceId)
        {
            return Task.FromResult(true);
        }

        public Task<bool> SetCurrentMerchantIsFollowingDevice(string deviceId, bool follow)
        {
            return Task.FromResult(true);
        }

        public Task<UserData> GetUserData()
        {
            return Task.FromResult<UserData>(null);
        }

        public Task<bool> SetUserData(UserData userData)
        {
            return Task.FromResult(true);
        }
    }
}
