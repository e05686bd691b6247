/*
 * Simulates opening OneSignal notifications and checks that an alarm notification opens the detail
 * page of that alarm. It switches to the notification's merchant first when needed.
 * AlarmNotification builds the payload with the action, alarm id, merchant id and criticity.
 */
using System.Collections.Generic;
using Com.OneSignal;
using ObraLix.DataServices.Interfaces;
using ObraLix.Droid;
using ObraLix.Models.Alarms;
using ObraLix.Pages;
using ObraLix.ViewModels;
using ObraLix.ViewModels.Base;
using PhonePlatform;
using Xunit;

namespace ObraLix.Tests
{
    public class PushTests
    {
        private static Dictionary<string, string> AlarmNotification(string merchantId, string alarmId) => new Dictionary<string, string>
        {
            ["action"] = "Alarm", ["id_alarm"] = alarmId, ["id_merchant"] = merchantId, ["criticity"] = "Critical"
        };

        [Fact]
        public void AnOpenedAlarmNotificationOpensTheAlarmUnderItsMerchant()
        {
            using var cloud = new TestCloud();
            MainActivity.Start();
            SessionTests.SignIn();

            OneSignal.Current.Open(AlarmNotification("m2", "B1"));
            var screen = Phone.Settle();

            var page = Assert.IsType<AlarmDetailPage>(Phone.CurrentPage);
            Assert.Equal("B1", ((Alarm)((AlarmDetailViewModel)page.BindingContext).Alarm).AlarmId);
            Assert.Contains("Pier: bill validator fault", screen);
            // Opening the notification switched the session to merchant m2. Popping the alarm page
            // therefore returns to that merchant's home, where amounts are in pounds.
            Assert.Equal("m2", ViewModelLocator.Instance.Resolve<IAuthenticationService>().CurrentMerchant.Id);

            page.Navigation.PopAsync();
            // Carriage returns are removed, so the \n in the expected text matches whatever line
            // ending Settle uses.
            Assert.Contains("Pier snacks\n  £25.00", Phone.Settle().Replace("\r", ""));
        }

        [Fact]
        public void ANotificationThatStartsTheAppOpensItsAlarmOnceAndThenHomeOpens()
        {
            using var cloud = new TestCloud();
            MainActivity.Start();
            SessionTests.SignIn();

            // The opened handler is set to null, and the notification is opened after that. The
            // test expects the next Start to show the alarm, and the Start after it to show Home,
            // so the notification is used only once.
            OneSignal.Current.HandleNotificationOpened(null);
            OneSignal.Current.Open(AlarmNotification("m1", "A2"));
            MainActivity.Start();
            Assert.IsType<AlarmDetailPage>(Phone.CurrentPage);

            MainActivity.Start();
            Assert.IsType<HomePage>(Phone.CurrentPage);
        }
    }
}
