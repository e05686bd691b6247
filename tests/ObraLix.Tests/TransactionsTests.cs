/*
 * Signs in, opens Transactions from the side menu, and checks the sales summary and chart for
 * today, the last 7 days and a previous month with no transactions, using the fixed clock and data
 * that TestCloud sets up.
 */
using System.Linq;
using ObraLix.Controls;
using ObraLix.Droid;
using ObraLix.Models;
using ObraLix.Pages;
using ObraLix.Pages.Cards;
using PhonePlatform;
using Xamarin.Forms;
using Xunit;
using static ObraLix.Tests.DeviceDetailTests;

namespace ObraLix.Tests
{
    public class TransactionsTests
    {
        [Fact]
        public void EachPeriodShowsTheSumsOfItsTransactionsAndAPeriodWithNoneShowsZeros()
        {
            using var cloud = new TestCloud();
            MainActivity.Start();
            SessionTests.SignIn();
            // Setting SelectedItem on the master page's menu list drives the navigation.
            var menu = ((MenuPage)((MainPage)Application.Current.MainPage).Master).FindByName<ListView>("MenuListView");
            menu.SelectedItem = menu.ItemsSource.Cast<HomeMenuItem>().Single(i => i.Title == "Transactions");
            var today = Phone.Settle();
            var page = Assert.IsType<TransactionsPage>(Phone.CurrentPage);
            var selector = All<PeriodSelector>(page).Single();
            var chart = All<SalesChartCard>(page).Single();

            Assert.Contains(Lines("SALES SUMMARY", "Cash sales", "3,50 €", "3", "Cashless sales", "2,00 €", "1", "Recharges", "0,00 €", "0"), today);
            // The bars here are hourly, 24 of them; cash 1.5 + 2 = 3.5 matches the 3,50 € summary.
            Assert.Equal(new[] { "Cashless sales (24): 03-11 09h=2", "Cash sales (24): 03-11 09h=1.5, 03-11 10h=2" }, Bars(chart));

            var week = Tap(selector, "Last 7 days");
            Assert.Contains(Lines("SALES SUMMARY", "Cash sales", "6,50 €", "4", "Cashless sales", "4,50 €", "2", "Recharges", "10,00 €", "1"), week);
            // Here there are eight daily buckets; cash 3 + 3.5 = 6.5 matches 6,50 €, and recharges
            // show only in the summary.
            Assert.Equal(new[] { "Cashless sales (8): 03-10 00h=2.5, 03-11 00h=2", "Cash sales (8): 03-10 00h=3, 03-11 00h=3.5" }, Bars(chart));

            var none = Tap(selector, "Previous month");
            Assert.Contains(Lines("SALES SUMMARY", "Cash sales", "0,00 €", "0", "Cashless sales", "0,00 €", "0", "Recharges", "0,00 €", "0"), none);
            // Both series keep 28 buckets but list no bars.
            Assert.Equal(new[] { "Cashless sales (28): ", "Cash sales (28): " }, Bars(chart));
        }
    }
}
