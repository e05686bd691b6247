/*
 * Covers sign-in, the side menu, switching merchants and logging out. SignIn fills the login
 * page's entries by their XAML names, runs the Sign in command and returns the settled screen. The
 * other test classes call it after MainActivity.Start while a LoginPage is current. Menu reaches
 * the MenuPage as the Master of MainPage, so it works only after sign-in.
 */
using System.Linq;
using System.Threading;
using ObraLix.Controls;
using ObraLix.Droid;
using ObraLix.Models;
using ObraLix.Models.Merchants;
using ObraLix.Pages;
using ObraLix.ViewModels;
using PhonePlatform;
using Xamarin.Forms;
using Xunit;

namespace ObraLix.Tests
{
    public class SessionTests
    {
        /// <summary>
        /// Types the user name and password on the login page and taps Sign in.
        /// </summary>
        internal static string SignIn(string userName = "ana@test.example", string password = "s3cret")
        {
            // This fails if the app did not start on the login page, for example when a kept
            // session opened Home instead.
            var page = Assert.IsType<LoginPage>(Phone.CurrentPage);
            page.FindByName<ExtendedEntry>("EntryUserName").Text = userName;
            page.FindByName<ExtendedEntry>("EntryPassword").Text = password;
            page.FindByName<Button>("SignInButton").Command.Execute(null);
            return Phone.Settle();
        }

        private static MenuPage Menu => (MenuPage)((MainPage)Application.Current.MainPage).Master;

        [Fact]
        public void SigningInOpensHomeWithTheUsersMerchantsInTheMenu()
        {
            using var cloud = new TestCloud();
            MainActivity.Start();

            var screen = SignIn();

            Assert.IsType<HomePage>(Phone.CurrentPage);
            Assert.Contains("Lobby snacks", screen);
            // The merchant list of the signed-in user is expected in this order: Harbor Vending,
            // then Lakeside Snacks.
            var merchants = Menu.FindByName<ListView>("MerchantListView").ItemsSource.Cast<Merchant>();
            Assert.Equal(new[] { "Harbor Vending", "Lakeside Snacks" }, merchants.Select(m => m.Name));
        }

        [Fact]
        public void EachMenuItemOpensItsPage()
        {
            using var cloud = new TestCloud();
            MainActivity.Start();
            SignIn();
            var menu = Menu.FindByName<ListView>("MenuListView");

            // Select is lazy, so each item is selected and settled only when Assert.Equal
            // enumerates opened, in list order. The last item is Settings, and SettingsTests
            // depends on that.
            var opened = menu.ItemsSource.Cast<HomeMenuItem>().Select(item =>
            {
                menu.SelectedItem = item;
                Phone.Settle();
                return Phone.CurrentPage.GetType().Name;
            });

            Assert.Equal(new[] { "HomePage", "MonitorsPage", "AlarmsPage", "TransactionsPage", "SettingsPage" }, opened);
        }

        [Fact]
        public void AnEmptyPasswordIsRefusedWithItsMessageAndNothingIsSent()
        {
            // The cloud is disposed right after the start, so a request sent at sign-in would end
            // in an alert. An unchanged alert count shows that the empty password was refused
            // before anything was sent.
            var cloud = new TestCloud();
            MainActivity.Start();
            cloud.Dispose();
            var alerts = Phone.Alerts.Count;

            var screen = SignIn(password: "");

            Assert.IsType<LoginPage>(Phone.CurrentPage);
            Assert.Contains("A password is required.", screen);
            Assert.DoesNotContain("A user name is required.", screen);
            Assert.Equal(alerts, Phone.Alerts.Count);
        }

        [Fact]
        public void AWrongPasswordShowsTheAlert()
        {
            using var cloud = new TestCloud();
            MainActivity.Start();

            SignIn(password: "wrong");

            Assert.IsType<LoginPage>(Phone.CurrentPage);
            Assert.Contains("The user name or the password is not right.", Phone.Alerts.Last());
        }

        [Fact]
        public void SwitchingTheMerchantChangesWhatHomeShows()
        {
            using var cloud = new TestCloud();
            MainActivity.Start();
            SignIn();

            var home = Phone.CurrentPage;
            var merchants = Menu.FindByName<ListView>("MerchantListView");
            merchants.SelectedItem = merchants.ItemsSource.Cast<Merchant>().Single(m => m.Id == "m2");
            // Switching merchants puts a new page in front, so the test waits for a different page
            // object. Checking only the type would pass on the old Home.
            SpinWait.SpinUntil(() => Phone.CurrentPage != home, 5000);
            var screen = Phone.Settle();

            Assert.IsType<HomePage>(Phone.CurrentPage);
            Assert.Contains("Pier snacks", screen);
            Assert.DoesNotContain("Lobby snacks", screen);
        }

        [Fact]
        public void AKeptSessionStartsOnTheMainPageAndLogOutReturnsToTheLoginPage()
        {
            using var cloud = new TestCloud();
            MainActivity.Start();
            SignIn();

            // Starting again with the session kept goes straight to Home without SignIn.
            MainActivity.Start();
            Assert.IsType<HomePage>(Phone.CurrentPage);

            ((MenuViewModel)Menu.BindingContext).LogoutCommand.Execute(null);
            SpinWait.SpinUntil(() => Phone.CurrentPage is LoginPage, 5000);
            Assert.IsType<LoginPage>(Phone.CurrentPage);

            // After log-out the session is no longer kept, so a new start shows the login page.
            MainActivity.Start();
            Assert.IsType<LoginPage>(Phone.CurrentPage);
        }
    }
}
