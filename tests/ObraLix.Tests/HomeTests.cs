/*
 * Checks the home screen after sign-in: the health count for each state, the banner of the
 * selected state, the grouped device list, sorting, refresh and opening a device. State buttons
 * are toggled through their ToogleCommand, and rows are tapped in the visible ListView. Each
 * action is followed by Phone.Settle, whose text the tests search with Lines from
 * DeviceDetailTests. Data is edited on the TestCloud before the app starts, or before Refresh when
 * the change must appear during the session.
 */
using System.Linq;
using System.Text.Json.Nodes;
using ObraLix.Controls;
using ObraLix.Droid;
using ObraLix.Pages;
using ObraLix.Pages.CustomDevices;
using PhonePlatform;
using Xamarin.Forms;
using Xunit;
using static ObraLix.Tests.DeviceDetailTests;

namespace ObraLix.Tests
{
    public class HomeTests
    {
        /// <summary>
        /// The current page is asserted and cast on every read, so this fails as soon as any page
        /// other than Home is in front.
        /// </summary>
        private static HomePage Home => Assert.IsType<HomePage>(Phone.CurrentPage);

        private static string Tap(string stateButton)
        {
            All<StateToggleButton>(Home).Single(b => b.Title == stateButton).ToogleCommand.Execute(null);
            return Phone.Settle();
        }

        private static string TapRow(int group, int row)
        {
            // Only one home list is visible at a time, and it belongs to the selected state. Group
            // and row are zero-based, so (1, 0) is the first device of the second group.
            All<ListView>(Home).Single(l => l.IsVisible).NotifyRowTapped(group, row);
            return Phone.Settle();
        }

        private static JsonNode Device(JsonNode data, string id) =>
            data["devices"].AsArray().Single(d => (string)d["id_device"] == id);

        [Fact]
        public void HomeShowsTheCountsTheBannerAndTheListOfTheSelectedState()
        {
            using var cloud = new TestCloud();
            MainActivity.Start();

            var screen = SessionTests.SignIn();

            Assert.Contains(Lines("Healthy", "2", "Warning", "1", "Error", "1"), screen);
            Assert.Contains(Lines("Online", "1/2", "fas-wifi", "Connection"), screen);
            Assert.Contains(Lines("## Attic", "- Attic drinks", "  5,00 €", "  Unica S-002", "  fas-thumbs-down", "  fas-shopping-cart", "  60%", "  5 hours ago", "## Lobby", "- Lobby snacks"), screen);
            // Gym coffee belongs to the Error state, so it is missing from the list shown right
            // after sign-in.
            Assert.DoesNotContain("Gym coffee", screen);

            screen = Tap("Error");

            Assert.Contains(Lines("Offline", "1/1", "fas-wifi", "Low signal", "1/1", "fas-shopping-cart", "Low stock", "1/1", "fas-bell", "Active alarms", "1"), screen);
            Assert.Contains(Lines("## Parking", "- Car park pay station", "  6 hours ago"), screen);
            Assert.Contains(Lines("## Gym", "- Gym coffee", "  3 hours ago"), screen);
            Assert.DoesNotContain("Lobby snacks", screen);
        }

        [Fact]
        public void TheSortButtonAndPanelOrderTheListByStatusOrByName()
        {
            using var cloud = new TestCloud();
            // Renaming the Gym coffee device to Arcade coffee makes name order differ from status
            // order, which the two IndexOf checks rely on.
            cloud.Change(d => Device(d, "O'Neil")["alias"] = "Arcade coffee");
            MainActivity.Start();
            SessionTests.SignIn();
            Tap("Warning");

            ((IMenuItemController)Home.ToolbarItems[0]).Activate();
            // After the first toolbar item is activated, the list is still in status order. This
            // text is kept to compare with the order after Sort by name.
            var byStatus = Phone.Settle();
            ((IButtonController)All<Button>(Home.SlideMenu).Single(b => b.Text == "Sort by name")).SendClicked();
            var byName = Phone.Settle();

            Assert.True(byStatus.IndexOf("Car park pay station") < byStatus.IndexOf("Arcade coffee"));
            Assert.True(byName.IndexOf("Arcade coffee") < byName.IndexOf("Car park pay station"));
            // The bracketed Sort by name button no longer appears on screen after it is chosen.
            Assert.DoesNotContain("[Sort by name]", byName);
        }

        [Fact]
        public void RefreshShowsWhatChangedOnTheServer()
        {
            using var cloud = new TestCloud();
            MainActivity.Start();
            SessionTests.SignIn();

            // Raising D2's criticity to 9 moves it to Error. Healthy goes from 2 to 1, Error goes
            // from 1 to 2, and Attic drinks leaves the list shown.
            cloud.Change(d => Device(d, "D2")["criticity"] = 9);
            Home.ToolbarItems[1].Command.Execute(null);
            var screen = Phone.Settle();

            Assert.Contains(Lines("Healthy", "1", "Warning", "1", "Error", "2"), screen);
            Assert.Contains("Lobby snacks", screen);
            Assert.DoesNotContain("Attic drinks", screen);
        }

        [Fact]
        public void TappingADeviceOpensItsDetailPage()
        {
            using var cloud = new TestCloud();
            MainActivity.Start();
            SessionTests.SignIn();

            var home = Home;
            var screen = TapRow(1, 0);
            // NavigationStack.Last is the page on top, so it is the detail page that was just
            // pushed.
            Assert.IsType<TalronixMonitorDetailPage>(home.Navigation.NavigationStack.Last());
            Assert.Contains("S-001", screen);

            home.Navigation.PopAsync();
            Phone.Settle();
            Tap("Error");
            // Row (0, 0) of the Error list is the car park device, and it opens a Cashlogy detail
            // page.
            screen = TapRow(0, 0);
            Assert.IsType<CashlogyMonitorDetailPage>(home.Navigation.NavigationStack.Last());
            Assert.Contains("S-004", screen);
        }

        [Fact]
        public void AMerchantWithoutDevicesShowsNoData()
        {
            using var cloud = new TestCloud();
            // The devices are cleared before the app starts, so the first home screen has no
            // counts at all.
            cloud.Change(d => d["devices"].AsArray().Clear());
            MainActivity.Start();

            var screen = SessionTests.SignIn();

            Assert.Contains("No data", screen);
            Assert.DoesNotContain("Healthy", screen);
        }
    }
}
