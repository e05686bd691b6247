using System;
using ObraLix.Services;
using PhonePlatform;
using Xamarin.Forms;

namespace ObraLix.Droid
{
    /// <summary>
    /// The Android activity: sets up Forms on the (stand-in) phone, hands in the platform services, loads the app.
    /// </summary>
    public static class MainActivity
    {
        /// <summary>
        /// Starts the app as the activity does and waits until its first page has settled.
        /// </summary>
        public static App Start()
        {
            Phone.Init();
            DependencyService.Register<IAppVersion, AppVersion>();
            var app = new App();
            Phone.LoadApplication(app);
            Phone.Settle();
            return app;
        }

        public static void Main()
        {
            Start();
            Console.WriteLine(Phone.Describe());
        }
    }
}
