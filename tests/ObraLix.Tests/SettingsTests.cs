/*
 * Drives the Settings pages: the version row, the entries that open sub-pages, and the
 * notification preferences saved to the server. OpenSettings signs in and selects the last menu
 * item, which is Settings. Table finds the first TableView in the current page's tree, and Row
 * picks a single cell by its text. SetMode gives Phone.Answer the choice before tapping Receive
 * notifications, so the answer is ready when the choice is asked.
 */
using System;
using System.Linq;
using System.Threading;
using ObraLix.Droid;
using ObraLix.Models;
using ObraLix.Pages;
using ObraLix.Pages.Settings;
using ObraLix.ViewModels;
using PhonePlatform;
using Xamarin.Forms;
using Xunit;

namespace ObraLix.Tests
{
    public class SettingsTests
    {
        private static MenuPage Menu => (MenuPage)((MainPage)Application.Current.MainPage).Master;

        /// <summary>
        /// Starts the app, signs in and opens Settings from the menu.
        /// </summary>
        private static string OpenSettings()
        {
            MainActivity.Start();
            SessionTests.SignIn();
            var menu = Menu.FindByName<ListView>("MenuListView");
            // The last menu item is Settings, as SessionTests.EachMenuItemOpensItsPage expects.
            menu.SelectedItem = menu.ItemsSource.Cast<HomeMenuItem>().Last();
            return Phone.Settle();
        }

        private static TableView Table(Element element) =>
            element as TableView ?? ((IElementController)element).LogicalChildren.Select(Table).FirstOrDefault(t => t != null);

        /// <summary>
        /// The row of the current page's table with that text.
        /// </summary>
        private static T Row<T>(string text) where T : Cell =>
            Table(Phone.CurrentPage).Root.SelectMany(s => s).OfType<T>().Single(c => (c as TextCell)?.Text == text || (c as SwitchCell)?.Text == text);

        private static string Tap(string text)
        {
            // Row<TextCell> accepts only text cells, so a switch row cannot be tapped through this
            // helper.
            Row<TextCell>(text).Command.Execute(null);
            return Phone.Settle();
        }

        private static string OpenNotifications()
        {
            OpenSettings();
            return Tap("Notifications");
        }

        private static string SetMode(string answer)
        {
            Phone.Answer(answer);
            return Tap("Receive notifications");
        }

        [Fact]
        public void SettingsShowsTheHeadsVersionAndItsEntriesOpenTheirPages()
        {
            using var cloud = new TestCloud();
            var screen = OpenSettings();

            var info = new AppVersion().GetVersionInfo();
            Assert.Contains($"- Version{Environment.NewLine}  {info.Version} ({info.Build})", screen);
            // Select is lazy, so each entry is tapped, named and popped only when Assert.Equal
            // enumerates the result.
            var opened = new[] { "Notifications", "Acknowledgment", "About us" }.Select(text =>
            {
                Tap(text);
                var page = Phone.CurrentPage.GetType().Name;
                Phone.CurrentPage.Navigation.PopAsync();
                Phone.Settle();
                return page;
            });
            Assert.Equal(new[] { "NotificationsSettingsPage", "AcknowledgementPage", "AboutPage" }, opened);
        }

        [Fact]
        public void TheChosenModeAndSwitchesAreSavedAndReadBackByANewSession()
        {
            using var cloud = new TestCloud();
            OpenNotifications();

            SetMode("Favorite devices");
            // Each switch change is saved separately. The test waits for the push flag to reach
            // the server before it turns e-mail on.
            Row<SwitchCell>("Push notifications").On = false;
            SpinWait.SpinUntil(() => (int)cloud.Data["users"][0]["settings"]["notifications_push"] == 0, 5000);
            Row<SwitchCell>("E-mail notifications").On = true;
            Phone.Settle();
            ((MenuViewModel)Menu.BindingContext).LogoutCommand.Execute(null);
            Phone.Settle();
            var screen = OpenNotifications();

            // Choosing Favorite devices stores a mode of 2. The switches are stored as 0 for off
            // and 1 for on.
            Assert.Contains("{\"notifications\":2,\"notifications_push\":0,\"notifications_email\":1}", cloud.Data["users"][0]["settings"].ToJsonString());
            Assert.Contains(string.Join(Environment.NewLine, "- Receive notifications", "  Favorite devices", "- Push notifications: off", "- E-mail notifications: on"), screen);
        }

        [Fact]
        public void DisabledTurnsTheSwitchesOffAndCancelChangesNothing()
        {
            using var cloud = new TestCloud();
            var before = OpenNotifications();

            // Cancelling the mode choice leaves the screen exactly as it was before.
            Assert.Equal(before, SetMode("Cancel"));
            var screen = SetMode("Disabled");

            Assert.Contains("- Push notifications: off", screen);
            Assert.False(Row<SwitchCell>("Push notifications").IsEnabled);
            // Disabled stores 0 for the mode and for both switches, and it leaves the push switch
            // row off and disabled.
            Assert.Equal("{\"notifications\":0,\"notifications_push\":0,\"notifications_email\":0}", cloud.Data["users"][0]["settings"].ToJsonString());
        }

        [Fact]
        public void ASaveTheServerRefusesShowsTheAlert()
        {
            // The cloud is not in a using statement because it is disposed on purpose after the
            // page opens, so the next save fails.
            var cloud = new TestCloud();
            OpenNotifications();
            cloud.Dispose();

            var shown = Phone.Alerts.Count;
            Row<SwitchCell>("E-mail notifications").On = true;
            // Alerts from earlier steps stay in Phone.Alerts, so the test waits for the count to
            // grow rather than for a fixed count.
            SpinWait.SpinUntil(() => Phone.Alerts.Count > shown, 5000);

            Assert.Contains("The data could not be saved.", Phone.Alerts.Last());
        }

        [Fact]
        public void AcknowledgmentListsTheLicencesOfThePackages()
        {
            using var cloud = new TestCloud();
            OpenSettings();

            var screen = Tap("Acknowledgment");

            Assert.IsType<AcknowledgementPage>(Phone.CurrentPage);
            // Each package is listed with its name, followed by its licence on the next line.
            Assert.Contains(string.Join(Environment.NewLine, "- Xamarin.Forms", "  MIT", "- Newtonsoft.Json", "  MIT"), screen);
        }
    }
}
