/*
 * Service-level tests against a TestCloud. The app is started, then IAuthenticationService and
 * IDevicesService are taken from ViewModelLocator. Sign-in runs in a fixed order: the user by
 * email and password, the merchant list for that user's access token, SetCurrentMerchant, then
 * GetMerchantInfo. Only after these steps are the device, sales and alarm queries made. One test
 * switches the static AppSettings.UseSampleData and sets it back in a finally block.
 */
using System.Linq;
using System.Threading.Tasks;
using ObraLix.DataServices.Fake;
using ObraLix.DataServices.Interfaces;
using ObraLix.Droid;
using ObraLix.Helpers;
using ObraLix.Models;
using ObraLix.ViewModels.Base;
using Xunit;

namespace ObraLix.Tests
{
    public class CloudServicesTests
    {
        /// <summary>
        /// merchantId defaults to "m1"; Single throws when the signed-in user's list does not hold
        /// exactly one merchant with that id.
        /// </summary>
        private static async Task<(IAuthenticationService, IDevicesService)> SignInAsync(string merchantId = "m1")
        {
            MainActivity.Start();
            var authentication = ViewModelLocator.Instance.Resolve<IAuthenticationService>();
            var devices = ViewModelLocator.Instance.Resolve<IDevicesService>();
            var user = await authentication.GetAuthenticationUser("ana@test.example", "s3cret", null);
            var merchant = (await authentication.GetMerchantListAsync(user.AccessToken)).Single(m => m.Id == merchantId);
            authentication.SetCurrentMerchant(merchant);
            await devices.GetMerchantInfo(merchant);
            return (authentication, devices);
        }

        /// <summary>
        /// Picks the single period of the given type from a freshly built set; Single throws on
        /// none or several.
        /// </summary>
        private static Period Period(PeriodType type) => Models.Period.CreateNewPeriods().Single(p => p.PeriodType == type);

        [Fact]
        public async Task SignedInServicesReadOnlyTheCurrentMerchantsData()
        {
            using var cloud = new TestCloud();
            // Signing in below with the changed address only works if the first user's record is
            // read after the change.
            cloud.Change(d => d["users"][0]["email"] = "new.user@test.example");
            MainActivity.Start();
            var authentication = ViewModelLocator.Instance.Resolve<IAuthenticationService>();
            var devices = ViewModelLocator.Instance.Resolve<IDevicesService>();

            var user = await authentication.GetAuthenticationUser("new.user@test.example", "s3cret", null);
            var merchants = (await authentication.GetMerchantListAsync(user.AccessToken)).ToList();
            authentication.SetCurrentMerchant(merchants.First(m => m.Id == "m1"));
            await devices.GetMerchantInfo(authentication.CurrentMerchant);

            Assert.True(authentication.IsAuthenticated);
            Assert.Equal(new[] { "Harbor Vending", "Lakeside Snacks" }, merchants.Select(m => m.Name));
            var healthy = (await devices.GetHealthyDeviceStatus()).ToList();
            Assert.Equal(new[] { "D1", "D2" }, healthy.Select(d => d.DeviceId));
            // The expected text uses a dot for thousands, a comma for decimals and the euro sign
            // after the amount.
            Assert.Equal("1.234,56 €", healthy[0].PartialSalesString);
            Assert.Equal(new[] { "O'Neil", "D4" }, (await devices.GetNotHealthyDeviceStatus()).Select(d => d.DeviceId));
            // Sorted in the test, because only the ids are checked, not the order the service
            // returns them in.
            Assert.Equal(new[] { "A1", "A2" }, (await devices.GetActiveAlarms()).Select(a => a.AlarmId).OrderBy(a => a));
            var counters = await devices.GetCurrentCountersStatus("D1");
            Assert.Equal("0,50 €", counters.Tubes[0].ValueString);
            var today = (await devices.GetSalesPerDate(Period(PeriodType.Today))).Single();
            Assert.Equal(3.50m, today.SalesCashValueWithDecimals);
            Assert.Equal(2.00m, today.SalesCashlessValueWithDecimals);
        }

        [Fact]
        public async Task FilterWithAQuotedIdAndADateRangeKeepsExactlyTheMatchingRecords()
        {
            using var cloud = new TestCloud();
            var (_, devices) = await SignInAsync();

            // Asks for an id holding an apostrophe, which must come back as exactly one hourly
            // record.
            var hours = (await devices.GetSalesPerHour(Period(PeriodType.Today), "O'Neil")).ToList();

            var hour = Assert.Single(hours);
            // The one hour expected starts at 10:00 on TestCloud.Now's date, with 200 in cash from
            // two sales.
            Assert.Equal(TestCloud.Now.Date.AddHours(10), hour.DateTime);
            Assert.Equal(200, hour.SalesCashValue);
            Assert.Equal(2, hour.SalesCashCount);
            var alarms = await devices.GetAlarmsPerHour("O'Neil", Period(PeriodType.Yesterday));
            // Yesterday's alarms come as one count per criticity; sorting by criticity makes the
            // check independent of the returned order.
            Assert.Equal(new[] { 1, 1 }, alarms.OrderBy(a => a.Criticity).Select(a => a.Count));
        }

        [Fact]
        public async Task SalesPerDayAreSummedFromTheTransactions()
        {
            using var cloud = new TestCloud();
            var (_, devices) = await SignInAsync();

            var days = (await devices.GetSalesPerDate(Period(PeriodType.ThisWeek))).OrderBy(d => d.DateTime).ToList();

            // Days 9, 10 and 11 of this week are expected, with cash plus cashless totals of 0,
            // 550 and 550.
            Assert.Equal(new[] { 9, 10, 11 }, days.Select(d => d.DateTime.Day));
            Assert.Equal(new[] { 0, 550, 550 }, days.Select(d => d.SalesCashValue + d.SalesCashlessValue));
            // The first day has no sales but 1000 in recharges, and it still gets an entry.
            Assert.Equal(1000, days[0].RechargesValue);
        }

        [Fact]
        public async Task AWrongPasswordOrAuthCodeIsRefused()
        {
            using var cloud = new TestCloud();
            var (authentication, devices) = await SignInAsync();

            // A wrong password gives null, not an exception.
            Assert.Null(await authentication.GetAuthenticationUser("ana@test.example", "wrong", null));
            var merchant = authentication.CurrentMerchant;
            // The current merchant is changed in place and set again with a forged code. The
            // device query must then give an empty list, not an exception.
            merchant.AuthCode = "auth-m3-forged";
            authentication.SetCurrentMerchant(merchant);
            Assert.Empty(await devices.GetHealthyDeviceStatus());
        }

        [Fact]
        public void WithTheSampleDataSwitchTheFakeServicesAreRegistered()
        {
            AppSettings.UseSampleData = true;
            try
            {
                MainActivity.Start();
                Assert.IsType<FakeAuthenticationService>(ViewModelLocator.Instance.Resolve<IAuthenticationService>());
                Assert.IsType<FakeDevicesService>(ViewModelLocator.Instance.Resolve<IDevicesService>());
            }
            finally
            {
                // Reset in finally, so the switch is false again even when an assertion above
                // fails.
                AppSettings.UseSampleData = false;
            }
        }
    }
}
