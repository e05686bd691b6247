/*
 * UI tests that drive the app from the outside. Each one starts the app and signs in, then opens a
 * screen from the flyout menu or from a device's Events tab. It acts by setting properties,
 * running commands and sending row taps, buttons and toolbar activations straight to the controls.
 * After each action, Phone.Settle returns the screen text, which the test checks along with page
 * types, view models and icon colours. Each test holds a TestCloud in a using, so it lives until
 * the end of the test, and Change edits its data before the screens read it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using ObraLix.Droid;
using ObraLix.Models;
using ObraLix.Models.Alarms;
using ObraLix.Models.Devices;
using ObraLix.Pages;
using ObraLix.Pages.Cards;
using ObraLix.Pages.CustomDevices;
using ObraLix.ViewModels;
using PhonePlatform;
using Plugin.Iconize;
using Xamarin.Forms;
using Xunit;

namespace ObraLix.Tests
{
    public class AlarmsTests
    {
        /// <summary>
        /// Looks up a colour in the application's resource dictionary by key; the cast throws when
        /// the entry is not a Color.
        /// </summary>
        private static Color Resource(string key) => (Color)Application.Current.Resources[key];

        /// <summary>
        /// Walks the logical tree in preorder: the element itself, then each child's whole subtree
        /// in turn. A page holding a StackLayout with a Label yields page, layout, label, so
        /// First() gives the outermost match in tree order.
        /// </summary>
        private static IEnumerable<Element> All(Element element) =>
            new[] { element }.Concat(((IElementController)element).LogicalChildren.SelectMany(All));

        /// <summary>
        /// Starts the app, signs in and selects the menu item of the view model.
        /// </summary>
        private static Page OpenFromMenu<TViewModel>()
        {
            // The app is started before anything is read from Application.Current. The casts below
            // need the main page to be a MainPage whose Master is a MenuPage, or they throw
            // InvalidCastException.
            MainActivity.Start();
            SessionTests.SignIn();
            var menu = ((MenuPage)((MainPage)Application.Current.MainPage).Master).FindByName<ListView>("MenuListView");
            // Single throws unless exactly one menu item has this view model type. Selecting it is
            // the only action taken to open the page.
            menu.SelectedItem = menu.ItemsSource.Cast<HomeMenuItem>().Single(i => i.ViewModelType == typeof(TViewModel));
            // CurrentPage is read only after Settle, so it is the page reached by the selection.
            Phone.Settle();
            return Phone.CurrentPage;
        }

        /// <summary>
        /// Taps the device in Monitors and shows the Events tab of its detail.
        /// </summary>
        private static Page OpenEventsTab(string alias)
        {
            var list = Assert.IsType<MonitorsPage>(OpenFromMenu<MonitorsViewModel>()).FindByName<ListView>("Items");
            // ItemsSource is a list of groups; a row is addressed by the group's index and the
            // device's index inside that group.
            var groups = ((IEnumerable<Grouping<string, DeviceBase>>)list.ItemsSource).ToList();
            // FindIndex gives -1 for an alias in no group, and groups[-1] then throws
            // ArgumentOutOfRangeException.
            var group = groups.FindIndex(g => g.Any(d => d.Alias == alias));
            list.NotifyRowTapped(group, groups[group].IndexOf(groups[group].Single(d => d.Alias == alias)), null);
            Phone.Settle();
            // The tapped device opens a page whose parent is a TabbedPage; the cast throws for any
            // other parent.
            var tabs = (TabbedPage)Phone.CurrentPage.Parent;
            // Index 1 is the second tab; setting CurrentPage selects it as a user's tap would.
            tabs.CurrentPage = tabs.Children[1];
            Phone.Settle();
            return tabs.CurrentPage;
        }

        [Fact]
        public void MonitorsGroupsTheDevicesTheSearchNarrowsThemRefreshKeepsItAndATapOpensTheDevice()
        {
            using var cloud = new TestCloud();
            var page = Assert.IsType<MonitorsPage>(OpenFromMenu<MonitorsViewModel>());
            var list = page.FindByName<ListView>("Items");
            // Renders the groups as "key: serial,serial" joined by "; ". This lets one string
            // check both the grouping and the order in which the list keeps the groups.
            string Groups() => string.Join("; ", ((IEnumerable<Grouping<string, DeviceBase>>)list.ItemsSource)
                .Select(g => g.Key + ": " + string.Join(",", g.Select(d => d.DeviceSerial))));
            Assert.Equal("Attic: S-002; Gym: S-003; Lobby: S-001; Parking: S-004", Groups());

            var search = All(page).OfType<SearchBar>().Single();
            // Upper-case "COFFEE" must still match the alias "Gym coffee", so the search is
            // expected to ignore case.
            search.Text = "COFFEE";
            search.SearchCommand.Execute(null);
            Assert.Equal("Gym: S-003", Groups());

            // The first device becomes "Lobby coffee". After the refresh, Lobby appears next to
            // Gym only if the "COFFEE" search still applies.
            cloud.Change(d => d["devices"][0]["alias"] = "Lobby coffee");
            list.RefreshCommand.Execute(null);
            Phone.Settle();
            Assert.Equal("Gym: S-003; Lobby: S-001", Groups());

            // Group 1 is Lobby, the second key in the order checked above, and row 0 is S-001. The
            // screen must open with its title line.
            list.NotifyRowTapped(1, 0, null);
            Assert.StartsWith("# Lobby coffee", Phone.Settle());
            Assert.IsType<TalronixMonitorDetailPage>(Phone.CurrentPage.Parent);
        }

        [Fact]
        public void AFilterNarrowsTheAlarmsAndColoursItsIconAndAllBringsThemBack()
        {
            using var cloud = new TestCloud();
            var page = Assert.IsType<AlarmsPage>(OpenFromMenu<AlarmsViewModel>());
            var filter = (IconToolbarItem)page.ToolbarItems.Single();
            // The choices of the filter are the rows of the ListView inside the page's slide menu.
            var choices = (ListView)page.SlideMenu.Content;

            ((IMenuItemController)filter).Activate();
            // Replace drops carriage returns so the multi-line expectation matches on any line
            // ending.
            Assert.EndsWith("- All\n- Information\n- Non-blocking\n- Blocking", Phone.Settle().Replace("\r", ""));
            // Row 3 is "Blocking", the fourth choice on the screen above.
            choices.NotifyRowTapped(3, null);
            var screen = Phone.Settle();
            Assert.Contains("Car park pay station", screen);
            Assert.DoesNotContain("Gym coffee", screen);
            // "Non-blocking" is also the text of a choice. Its absence needs the menu to be closed
            // after the tap, as well as no non-blocking alarm listed.
            Assert.DoesNotContain("Non-blocking", screen);
            Assert.Equal(Resource("DevicesWarningColor"), filter.IconColor);

            ((IMenuItemController)filter).Activate();
            Phone.Settle();
            // Row 0 is "All"; the icon colour below shows that no filter is active.
            choices.NotifyRowTapped(0, null);
            screen = Phone.Settle();
            Assert.Contains("Car park pay station", screen);
            Assert.Contains("Gym coffee", screen);
            Assert.Equal(Resource("AlmostWhiteColor"), filter.IconColor);
        }

        [Fact]
        public void TheActiveAlarmsCardShowsMoreOnAPageWithTheCountsByCriticity()
        {
            using var cloud = new TestCloud();
            cloud.Change(d =>
            {
                foreach (var (id, criticity) in new[] { ("A6", 0), ("A7", 4), ("A8", 9) })
                    d["events"].AsArray().Add(JsonNode.Parse($"{{\"merchant\":\"m1\",\"id_alarm\":\"{id}\",\"id_device\":\"O'Neil\",\"group\":1,\"criticity\":{criticity},\"active\":true,\"read_datetime\":\"2026-03-11T10:0{criticity}:00\",\"repair_datetime\":null,\"message\":\"Alarm {id}\"}}"));
            });
            var events = OpenEventsTab("Gym coffee");

            var card = All(events).OfType<AlarmsActivedCard>().Single();
            ((IButtonController)All(card).OfType<Button>().Single(b => b.Text == "Show more")).SendClicked();
            Phone.Settle();

            var viewModel = (AlarmsActivedViewModel)Assert.IsType<AlarmsActivedPage>(Phone.CurrentPage).BindingContext;
            // The three new alarms come before A1, newest and most critical first.
            Assert.Equal(new[] { "A8", "A7", "A6", "A1" }, viewModel.Alarms.Select(a => a.AlarmId));
            // With criticities 0, 4 and 9 added next to A1, the page expects one OK, two
            // non-blocking and one blocking.
            Assert.Equal((1, 2, 1), (viewModel.CountOk, viewModel.CountNotBlocking, viewModel.CountBlocking));
        }

        [Fact]
        public void ATappedAlarmShowsItsDetailAndOpensItsDevice()
        {
            using var cloud = new TestCloud();
            var page = Assert.IsType<AlarmsPage>(OpenFromMenu<AlarmsViewModel>());

            // Taps the second row of the plain, ungrouped list.
            page.FindByName<ListView>("list").NotifyRowTapped(1, null);
            var screen = Phone.Settle();

            var detail = Assert.IsType<AlarmDetailPage>(Phone.CurrentPage);
            // IconLabel's Text is the icon key, so the key shows as its own line above the alias.
            Assert.Contains("fas-bell\nCar park pay station", screen.Replace("\r", ""));
            Assert.Contains("Coin mechanism: jam in the entry chute", screen);
            Assert.DoesNotContain("fas-bell-slash", screen);
            Assert.Equal(Resource("DevicesErrorColor"), All(detail).OfType<IconLabel>().First().TextColor);

            ((IButtonController)All(detail).OfType<Button>().Single(b => b.Text == "Device detail")).SendClicked();
            Assert.Contains("S-004", Phone.Settle());
            Assert.IsType<CashlogyMonitorDetailPage>(Phone.CurrentPage);
        }

        [Fact]
        public void AClosedAlarmShowsItsRepairAndANotificationItsEnvelope()
        {
            using var cloud = new TestCloud();
            var events = OpenEventsTab("Gym coffee");
            string Open(string alarmId)
            {
                // Finds the first tappable view bound to the Event with this AlarmId; the tap then
                // goes through its first recognizer, which the cast requires to be a
                // TapGestureRecognizer.
                var row = All(events).OfType<View>().First(v => v.GestureRecognizers.Count > 0 && (v.BindingContext as Event)?.AlarmId == alarmId);
                var tap = (TapGestureRecognizer)row.GestureRecognizers[0];
                tap.Command.Execute(tap.CommandParameter);
                var screen = Phone.Settle().Replace("\r", "");
                Assert.Equal("Gym coffee", ((AlarmDetailViewModel)Assert.IsType<AlarmDetailPage>(Phone.CurrentPage).BindingContext).Alarm.DeviceAlias);
                return screen;
            }

            var closed = Open("A3");
            Assert.Contains("fas-check\nGym coffee", closed);
            Assert.Contains("fas-bell-slash", closed);
            Assert.Equal(Resource("DevicesOkColor"), All(Phone.CurrentPage).OfType<IconLabel>().First().TextColor);

            // Going back returns to the Events tab, whose page object is still the one held in
            // events.
            Phone.CurrentPage.Navigation.PopAsync();
            var notification = Open("N1");
            Assert.Contains("fas-envelope\nGym coffee", notification);
            Assert.DoesNotContain("fas-bell-slash", notification);
            Assert.Equal(Resource("InformationColor"), All(Phone.CurrentPage).OfType<IconLabel>().First().TextColor);
        }
    }
}
