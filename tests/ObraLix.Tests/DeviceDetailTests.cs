/*
 * Drives the device detail screens from end to end against a TestCloud. Each test starts the app,
 * signs in, opens a device's detail page through the navigation service, and then reads either the
 * settled screen text or the page's controls. The internal helpers are imported statically by
 * HomeTests. All walks the logical tree depth first. Lines builds the multi-line fragments that
 * Assert.Contains looks for. Bars turns the visible bar charts into strings that can be compared.
 * Where a test needs other data, it edits it with cloud.Change before MainActivity.Start, and it
 * reads cloud.Data afterwards to check what reached the server.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading;
using ObraLix.Controls;
using ObraLix.DataServices.Interfaces;
using ObraLix.Droid;
using ObraLix.Pages;
using ObraLix.Pages.Cards;
using ObraLix.Pages.CustomDevices;
using ObraLix.Resources;
using ObraLix.Services.Interfaces;
using ObraLix.ViewModels;
using ObraLix.ViewModels.Base;
using OxyPlot.Series;
using OxyPlot.Xamarin.Forms;
using PhonePlatform;
using Plugin.Iconize;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xunit;

namespace ObraLix.Tests
{
    /// <summary>
    /// Each test creates its own TestCloud in a using statement, so the cloud is disposed when the
    /// test ends. The app state lives behind Application.Current and ViewModelLocator.Instance, so
    /// every test begins again with MainActivity.Start and a sign-in.
    /// </summary>
    public class DeviceDetailTests
    {
        /// <summary>
        /// The views of the type under the element, in the order the screen shows them.
        /// </summary>
        internal static IEnumerable<T> All<T>(Element element) =>
            ((IElementController)element).LogicalChildren.SelectMany(c => (c is T t ? new[] { t } : new T[0]).Concat(All<T>(c)));

        /// <summary>
        /// The lines are joined with Environment.NewLine, so Lines("Serial", "S-003") matches only
        /// where those two lines follow each other in the settled screen text. Any extra line
        /// between them makes Contains fail.
        /// </summary>
        internal static string Lines(params string[] lines) => string.Join(Environment.NewLine, lines);

        /// <summary>
        /// Taps the button of the given text under the element and returns the screen once settled.
        /// </summary>
        internal static string Tap(Element element, string text)
        {
            ((IButtonController)All<Button>(element).Single(b => b.Text == text)).SendClicked();
            // The Single call above throws when no button or more than one button carries the
            // text. Callers must therefore pass an element that narrows the search to exactly one
            // such button.
            return Phone.Settle();
        }

        /// <summary>
        /// Each bar series of the card's shown charts as "title (bars): x=y, ..." over its non-zero bars.
        /// </summary>
        internal static string[] Bars(Element card) =>
            All<PlotView>(card).Where(v => v.IsVisible).SelectMany(v => v.Model.Series.OfType<LinearBarSeries>()).Select(s =>
            {
                // The bound items are materialised once, so the count in the title includes the
                // zero-height buckets that the bar list leaves out. For example, the one-day
                // charts in these tests report (24).
                var items = s.ItemsSource.Cast<object>().ToList();
                double Y(object o) => Convert.ToDouble(o.GetType().GetProperty(s.DataFieldY).GetValue(o));
                // Zero bars are dropped, so a series with no data ends right after the colon. The
                // X field must hold a DateTime, or the cast throws. It is printed as month-day,
                // then the hour with an h, then =value. Invariant culture keeps 2.5 written with a
                // dot.
                var bars = items.Where(o => Y(o) != 0).Select(o =>
                    $"{(DateTime)o.GetType().GetProperty(s.DataFieldX).GetValue(o):MM-dd HH}h={Y(o).ToString(CultureInfo.InvariantCulture)}");
                return $"{s.Title} ({items.Count}): {string.Join(", ", bars)}";
            }).ToArray();

        /// <summary>
        /// Opens the device's detail page as Home does, and returns it once loaded.
        /// </summary>
        private static Page Open(string deviceId)
        {
            // The device info is fetched and awaited through .Result. DetailViewModelType chooses
            // the view model from that device, which is why one device opens a Talronix page and
            // D4 opens a Cashlogy page.
            var device = ViewModelLocator.Instance.Resolve<IDevicesService>().GetDeviceInfo(deviceId).Result;
            // Wait blocks until the navigation task completes, and Settle then lets the pushed
            // page load before it is read.
            ViewModelLocator.Instance.Resolve<INavigationService>().NavigateToAsync(CommonMonitorDetaiViewModel.DetailViewModelType(device), device).Wait();
            Phone.Settle();
            // The root is a FlyoutPage whose Detail is a NavigationPage, so the page just pushed
            // is its CurrentPage. These casts throw if sign-in has not yet replaced the login
            // page.
            return ((NavigationPage)((FlyoutPage)Application.Current.MainPage).Detail).CurrentPage;
        }

        /// <summary>
        /// The tab index is zero-based. The tests use 1 for Events, 2 for Sales and 3 for Counters,
        /// matching the header "[General] | Events | Sales | Counters". The cast throws for a
        /// detail page that is not tabbed.
        /// </summary>
        private static string ShowTab(Page detail, int tab)
        {
            var tabbed = (TabbedPage)detail;
            tabbed.CurrentPage = tabbed.Children[tab];
            return Phone.Settle();
        }

        /// <summary>
        /// Each data section is a JSON array keyed by its name. A missing name yields null and then
        /// a null reference, and a non-array node makes AsArray throw.
        /// </summary>
        private static JsonArray Section(JsonNode data, string name) => data[name].AsArray();

        /// <summary>
        /// Waits up to five seconds for what the app does after a tap that shows no progress.
        /// </summary>
        private static bool Until(Func<bool> condition) => SpinWait.SpinUntil(condition, 5000);

        [Fact]
        public void TheDetailShowsTheDevicesInformationStatusActiveAlarmsAndLastEvents()
        {
            using var cloud = new TestCloud();
            MainActivity.Start();
            SessionTests.SignIn();

            // Assert.IsType both checks and casts the page, so a wrong page type fails here rather
            // than inside ShowTab's TabbedPage cast.
            var detail = Assert.IsType<TalronixMonitorDetailPage>(Open("O'Neil"));
            // The screen is read before the tab switch, so general holds the General tab as it is
            // first shown.
            var general = Phone.Settle();
            var events = ShowTab(detail, 1);

            Assert.Contains(Lines("# Gym coffee", "Tabs: [General] | Events | Sales | Counters", "GENERAL INFORMATION", "Serial", "S-003", "Model", "Talronix 600", "Manufacturer", "Vendtech", "Connection", "Online"), general);
            Assert.Contains(Lines("Connection", "20%", "fas-shopping-cart", "Stock", "15%", "fas-bell", "Alarms", "0", "1", "0", "[Location]"), general);
            Assert.Contains(Lines("ACTIVE ALARMS", "[Show more]", "Stock: cups running out", "03/11/2026 09:15:00", "LAST EVENTS"), events);
            Assert.Contains(Lines("Price list changed", "Gym coffee", "3 hours ago", "fas-check", "Door open", "Gym coffee", "yesterday", "fas-check", "Boiler temperature out of range"), events);
            // The Coin mechanism alarm belongs to D4, whose Cashlogy page shows it. Its absence
            // here shows that the events are filtered by device.
            Assert.DoesNotContain("Coin mechanism", events);
        }

        [Fact]
        public void TheCountersTabShowsTheBannersAndTheTubesInTheMerchantsCurrency()
        {
            using var cloud = new TestCloud();
            MainActivity.Start();
            SessionTests.SignIn();

            var counters = ShowTab(Open("D1"), 3);

            // Amounts use the merchant's currency with a comma as the decimal separator. Each tube
            // row reads name, face value, count, then count times value, for example 5 × 0,50 € =
            // 2,50 € for Tube 3.
            Assert.Contains(Lines("Bills", "15,00 €", "3", "Coin box", "7,00 €", "Tubes", "12,50 €", "Last read: 4 hours ago"), counters);
            Assert.Contains(Lines("Tube 3", "0,50 €", "5", "2,50 €", "Tube 4", "1,00 €", "4", "4,00 €"), counters);
        }

        [Fact]
        public void ChoosingAPeriodShowsThatPeriodsAlarmsAndSalesSummedFromTheServer()
        {
            using var cloud = new TestCloud();
            MainActivity.Start();
            SessionTests.SignIn();
            var detail = Open("O'Neil");

            // Each period selector sits on its own tab, so the test switches to that tab before
            // tapping the selector's period.
            ShowTab(detail, 1);
            Tap(detail.FindByName<PeriodSelector>("periodSelectorAlarms"), "Yesterday");
            ShowTab(detail, 2);
            var sales = Tap(detail.FindByName<PeriodSelector>("periodSelectorSales"), "Last 7 days");

            // A one-day period gives 24 hourly buckets. Only the hour that holds an alarm shows a
            // bar, once per alarm kind.
            Assert.Equal(new[] { "Non-blocking (24): 03-10 10h=1", "Blocking (24): 03-10 10h=1" }, Bars(All<AlarmsChartCard>(detail).Single()));
            // The seven-day chart has 8 daily buckets at hour 00. Cashless 2.5 and cash 2 match
            // the summary's 2,50 € and 2,00 € below.
            Assert.Equal(new[] { "Cashless sales (8): 03-10 00h=2.5", "Cash sales (8): 03-11 00h=2" }, Bars(All<SalesChartCard>(detail).Single()));
            Assert.Contains(Lines("SALES SUMMARY", "Cash sales", "2,00 €", "2", "Cashless sales", "2,50 €", "1", "Recharges", "0,00 €", "0"), sales);
        }

        [Fact]
        public void FollowAndUnfollowChangeItOnTheServer()
        {
            using var cloud = new TestCloud();
            MainActivity.Start();
            SessionTests.SignIn();
            var star = (IconToolbarItem)Open("D1").ToolbarItems.Single();
            // Followed reads the cloud's follows section directly, so it checks what the server
            // stored and not the icon. A follow counts only when user u1, merchant m1 and device
            // D1 all match.
            bool Followed() => Section(cloud.Data, "follows").Any(f => (string)f["user"] == "u1" && (string)f["merchant"] == "m1" && (string)f["id_device"] == "D1");

            // D1 starts out followed, which the FAVORITE icon shows. The first activation
            // therefore unfollows it and turns the icon to UNFAVORITE.
            Assert.Equal(IconsStrings.FAVORITE, star.Icon);
            ((IMenuItemController)star).Activate();
            // The icon does not change at once, so the test polls it for up to five seconds and
            // asserts Until's result before it checks the stored follow.
            Assert.True(Until(() => star.Icon == IconsStrings.UNFAVORITE));
            Assert.False(Followed());

            ((IMenuItemController)star).Activate();
            Assert.True(Until(() => star.Icon == IconsStrings.FAVORITE));
            Assert.True(Followed());

            // Once D1 is removed from the server, the next toggle cannot succeed. The test expects
            // the icon to stay FAVORITE and the stored follow to remain.
            cloud.Change(d => Section(d, "devices").Remove(Section(d, "devices").Single(x => (string)x["id_device"] == "D1")));
            ((IMenuItemController)star).Activate();
            // Settle is used instead of Until here, because the expected outcome is that nothing
            // changes.
            Phone.Settle();
            Assert.Equal(IconsStrings.FAVORITE, star.Icon);
            Assert.True(Followed());
        }

        [Fact]
        public void ShowMoreOpensAllTheEventsAndARowOpensItsAlarm()
        {
            using var cloud = new TestCloud();
            cloud.Change(d =>
            {
                // Event A4 is cloned twice with new ids, earlier read times and new messages. This
                // gives the device two older events on top of those already in the data.
                foreach (var day in new[] { 1, 2 })
                {
                    var old = Section(d, "events").Single(e => (string)e["id_alarm"] == "A4").DeepClone();
                    old["id_alarm"] = $"O{day}";
                    old["read_datetime"] = $"2026-03-0{day}T10:00:00";
                    old["message"] = $"Old event {day}";
                    Section(d, "events").Add(old);
                }
            });
            MainActivity.Start();
            SessionTests.SignIn();
            var detail = Open("O'Neil");
            var card = All<EventsTimelineCard>(detail).Single();
            var events = ShowTab(detail, 1);
            // The card shows only some of the events, newest first. Old event 2 still fits but Old
            // event 1 does not, which gives Show more something to add.
            Assert.Contains("Old event 2", events);
            Assert.DoesNotContain("Old event 1", events);

            var all = Tap(card, "Show more");
            var timeline = Assert.IsType<EventTimeLinePage>(Phone.CurrentPage);
            Assert.Contains(Lines("- fas-check", "  Old event 2", "  Gym coffee", "  9 days ago", "- fas-check", "  Old event 1"), all);
            // Row index 5 is the sixth row of the full timeline. The next assertion confirms that
            // it is Old event 1 by finding that text on the alarm page.
            timeline.FindByName<ListView>("timelineListView").NotifyRowTapped(5);
            Assert.Contains("Old event 1", Phone.Settle());
            Assert.IsType<AlarmDetailPage>(Phone.CurrentPage);

            // Two pops leave the alarm page and the timeline, so the detail page's card is on
            // screen again to be tapped.
            detail.Navigation.PopAsync();
            detail.Navigation.PopAsync();
            Phone.Settle();
            // The event rows answer a tap gesture, not a button. The test expects the row at index
            // 1 of the card's flex layout to open the Price list changed alarm.
            var row = All<ExtendedFlexLayout>(card).Single().Children[1];
            ((TapGestureRecognizer)row.GestureRecognizers.Single()).SendTapped(row);
            Assert.Contains("Price list changed", Phone.Settle());
            Assert.IsType<AlarmDetailPage>(Phone.CurrentPage);
        }

        [Fact]
        public void TheLocationButtonOpensTheMapWithTheDevicesPin()
        {
            using var cloud = new TestCloud();
            MainActivity.Start();
            SessionTests.SignIn();

            Tap(Open("O'Neil"), "Location");

            var map = All<Map>(Assert.IsType<MapPage>(Phone.CurrentPage)).Single();
            var pin = Assert.Single(map.Pins);
            // The three values are compared as one tuple, so a mismatch reports the label,
            // latitude and longitude together.
            Assert.Equal(("Gym coffee", 40.43, -3.72), (pin.Label, pin.Position.Latitude, pin.Position.Longitude));
        }

        [Fact]
        public void ACashlogyDeviceOpensTheCashlogyPageWithItsSalesAndCounters()
        {
            using var cloud = new TestCloud();
            cloud.Change(d =>
            {
                // The first counters record is copied onto D4 with tube 7 filled in. A stored
                // value of 200 is shown as 2,00 €, so 2 coins total 4,00 € on the tube page.
                var counters = Section(d, "counters")[0].DeepClone();
                counters["id_device"] = "D4";
                counters["tube7_count"] = 2;
                counters["tube7_value"] = 200;
                Section(d, "counters").Add(counters);
                // A single cash transaction of 4000 is added, taken in the evening at 18:30. The
                // Yesterday chart shows it as 40 in the 18h bucket, and the summary shows it as
                // 40,00 €.
                Section(d, "transactions").Add(new JsonObject { ["merchant"] = "m1", ["id_device"] = "D4", ["datetime"] = "2026-03-10T18:30:00", ["type"] = "cash", ["value"] = 4000 });
            });
            MainActivity.Start();
            SessionTests.SignIn();

            var detail = Assert.IsType<CashlogyMonitorDetailPage>(Open("D4"));
            // The Cashlogy page has exactly one period selector, so All finds it without needing a
            // name.
            Tap(All<PeriodSelector>(detail).Single(), "Yesterday");
            // Sales loading shows nothing on screen, so the test waits on the view model's
            // IsSalesLoading flag before it settles.
            Until(() => !((CommonMonitorDetaiViewModel)detail.BindingContext).IsSalesLoading);
            var screen = Phone.Settle();

            Assert.Contains(Lines("Serial", "S-004", "Model", "Cashlogy POS1500"), screen);
            Assert.Contains(Lines("Tube 5", "0,00 €", "0", "0,00 €", "[Today]"), screen);
            // The cashless series has no non-zero bar, so its string ends right after the colon.
            Assert.Equal(new[] { "Cashless sales (24): ", "Cash sales (24): 03-10 18h=40" }, Bars(All<SalesChartCard>(detail).Single()));
            Assert.Contains(Lines("SALES SUMMARY", "Cash sales", "40,00 €", "1"), screen);
            Assert.Contains("Coin mechanism: jam in the entry chute", screen);

            // Show more on the counters card opens CountersStatusPage, which lists tubes that the
            // card leaves out, such as Tube 7 and Tube 8.
            var tubes = Tap(All<CountersStatusCard>(detail).Single(), "Show more");
            Assert.IsType<CountersStatusPage>(Phone.CurrentPage);
            Assert.Contains(Lines("- Tube 7", "  2,00 €", "  2", "  4,00 €", "- Tube 8"), tubes);
        }
    }
}
