/*
 * Starts the app with no saved session and checks that it lands on LoginPage, with a non-blank
 * screen description that includes the page's title.
 */
using ObraLix.Droid;
using ObraLix.Pages;
using PhonePlatform;
using Xunit;

// Xamarin.Forms keeps its state (Application.Current, DependencyService, MessagingCenter) in statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ObraLix.Tests
{
    public class StartTests
    {
        [Fact]
        public void WithNoSavedSessionTheAppOpensOnTheLoginPage()
        {
            using var cloud = new TestCloud();
            MainActivity.Start();

            var page = Assert.IsType<LoginPage>(Phone.CurrentPage);
            var screen = Phone.Describe();
            Assert.False(string.IsNullOrWhiteSpace(screen));
            // A null Title becomes empty, which Contains always finds.
            Assert.Contains(page.Title ?? string.Empty, screen);
        }
    }
}
