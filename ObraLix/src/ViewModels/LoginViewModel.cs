/*
 * Validates the user name and password, then authenticates them together with the push
 * notification application id. On success it either signs in or shows the access token. Both
 * commands go through WithUserAsync, which checks validation and IsBusy and turns a null user or
 * an exception into an alert. Signing in stores the user, makes the first merchant in the user's
 * list current, loads that merchant's info and navigates to the main page.
 */
using ObraLix.DataServices.Interfaces;
using ObraLix.DataServices.Notifications;
using ObraLix.Models.Users;
using ObraLix.Strings;
using ObraLix.Validations;
using ObraLix.ViewModels.Base;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObraLix.ViewModels
{
    /// <summary>
    /// Signs the user in, loads their merchants, makes the first one current and opens the main
    /// page.
    /// </summary>
    public class LoginViewModel : ViewModelBase
    {
        private readonly IAuthenticationService _authenticationService;
        private readonly IDevicesService _devicesService;
        private readonly IPushNotificationService _pushNotificationService;

        public LoginViewModel(IAuthenticationService authenticationService, IDevicesService devicesService, IPushNotificationService pushNotificationService)
        {
            _authenticationService = authenticationService;
            _devicesService = devicesService;
            _pushNotificationService = pushNotificationService;

            // Each field must be non-null and non-empty before any request is made.
            UserName.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = AppResources.UserNameRequired });
            Password.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = AppResources.PasswordRequired });

            SignInCommand = new Command(async () => await SignInAsync());
            GetTokenCommand = new Command(async () => await GetTokenAsync());
        }

        public ValidatableObject<string> UserName { get; } = new ValidatableObject<string>();
        public ValidatableObject<string> Password { get; } = new ValidatableObject<string>();

        public ICommand SignInCommand { get; }
        public ICommand GetTokenCommand { get; }

        /// <summary>
        /// Runs the action with the signed-in user when both fields are valid and the server
        /// accepts them; a refusal or a failure shows an alert.
        /// </summary>
        private async Task WithUserAsync(string title, Func<User, Task> action)
        {
            // The user name is validated into a local first so that both fields always run their
            // validation and show their messages. If it were inlined after the &&, a failing
            // password would skip it.
            var userValid = UserName.Validate();
            // IsBusy also ignores a second tap while a request is still in flight.
            if (!(Password.Validate() && userValid) || IsBusy)
                return;

            IsBusy = true;
            try
            {
                // Only the user name is trimmed; the password is sent exactly as typed.
                var user = await _authenticationService.GetAuthenticationUser(UserName.Value.Trim(), Password.Value, _pushNotificationService.GetApplicationId());
                if (user == null)
                    await DialogService.ShowAlertAsync(AppResources.LoginError, title, AppResources.Ok);
                else
                    await action(user);
            }
            catch (Exception)
            {
                await DialogService.ShowAlertAsync(AppResources.ErrorGettingData, title, AppResources.Ok);
            }
            finally
            {
                IsBusy = false;
            }
        }

        private Task SignInAsync() => WithUserAsync(AppResources.SignIn, async user =>
        {
            _authenticationService.CurrentUser = user;
            // A null or empty merchant list leaves no merchant current, but the app still
            // navigates to the main page.
            var merchant = (await _authenticationService.GetMerchantListAsync(user.AccessToken))?.FirstOrDefault();
            if (merchant != null)
            {
                _authenticationService.SetCurrentMerchant(merchant);
                merchant.MerchantInfo = await _devicesService.GetMerchantInfo(merchant);
            }
            await NavigationService.NavigateToAsync<MainViewModel>();
        });

        private Task GetTokenAsync() => WithUserAsync(AppResources.Token,
            user => DialogService.ShowAlertAsync(user.AccessToken, AppResources.Token, AppResources.Ok));
    }
}
