// Stands in for the phone that hosts the app: Xamarin.Forms.Platform.Android's Forms.Init and
// FormsAppCompatActivity.LoadApplication, the alerts and action sheets the user answers, and the screen read as text.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Metrics;
using System.Linq;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhonePlatform
{
    /// <summary>
    /// The stand-in phone. Call <see cref="Init"/> before creating the Application.
    /// </summary>
    public static class Phone
    {
        static readonly object Gate = new object();
        static readonly List<string> _alerts = new List<string>();
        static readonly Queue<string> _answers = new Queue<string>();
        static bool _initialized;
        static long _requests;

        /// <summary>
        /// Sets up Xamarin.Forms as Forms.Init does on an Android phone, with the calling thread as its main thread.
        /// Safe to call more than once.
        /// </summary>
        public static void Init()
        {
            SynchronizationContext.SetSynchronizationContext(PhoneSynchronizationContext.MainThread);
            lock (Gate)
            {
                if (_initialized)
                {
                    return;
                }
                Device.PlatformServices = new PhonePlatformServices();
                Device.Info = new PhoneDeviceInfo();
                Device.SetIdiom(TargetIdiom.Phone);
                DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
                DependencyService.Register<IDispatcherProvider, PhoneDispatcher>();
                MessagingCenter.Subscribe<Page, AlertArguments>(Gate, Page.AlertSignalName, OnAlert);
                MessagingCenter.Subscribe<Page, ActionSheetArguments>(Gate, Page.ActionSheetSignalName, OnActionSheet);
                ListenToRequests();
                _initialized = true;
            }
        }

        /// <summary>
        /// Shows the application as LoadApplication does: makes it current, gives its pages a platform and starts it.
        /// </summary>
        public static void LoadApplication(Application application)
        {
            Init();
            Application.Current = application;
            application.DescendantAdded += (sender, e) => EnablePlatform(e.Element);
            application.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage) && application.MainPage != null)
                {
                    EnablePlatform(application.MainPage);
                }
            };
            EnablePlatform(application);
            application.SendStart();
        }

        /// <summary>
        /// The alerts and action sheets shown so far, one line each: kind, title, message and [buttons].
        /// </summary>
        public static IReadOnlyList<string> Alerts
        {
            get
            {
                lock (_alerts)
                {
                    return _alerts.ToList();
                }
            }
        }

        /// <summary>
        /// Queues the button that the user taps on the next alert or action sheet; without one they tap cancel.
        /// </summary>
        public static void Answer(string button)
        {
            lock (_alerts)
            {
                _answers.Enqueue(button);
            }
        }

        /// <summary>
        /// The innermost page the user sees in the current application, or null before it has one.
        /// </summary>
        public static Page CurrentPage => Screen.Visible(TopPage());

        /// <summary>
        /// The current application's screen as text.
        /// </summary>
        public static string Describe() => Describe(TopPage());

        /// <summary>
        /// The page as the user would see it: title, then one line for each text of its labels, buttons, entries and list rows.
        /// </summary>
        public static string Describe(Page page) => string.Join(Environment.NewLine, new Screen(page).Lines);

        /// <summary>
        /// Waits until the app has finished what its main thread started, waits for no request to the cloud, and shows
        /// a page that is not busy and has not changed for 300 ms (at most <paramref name="timeoutMilliseconds"/>),
        /// and returns it as text.
        /// </summary>
        public static string Settle(int timeoutMilliseconds = 5000)
        {
            var watch = Stopwatch.StartNew();
            string last = null;
            var unchanged = 0;
            while (true)
            {
                Screen screen = null;
                try
                {
                    screen = TopPage() == null ? null : new Screen(TopPage());
                }
                catch (Exception e) when (e is InvalidOperationException || e is ArgumentOutOfRangeException)
                {
                    // the app changed a collection while it was read: not settled
                }
                var text = screen == null ? null : string.Join(Environment.NewLine, screen.Lines);
                unchanged = text != null && text == last && !screen.Busy && !PhoneSynchronizationContext.Working && Interlocked.Read(ref _requests) <= 0
                    ? unchanged + 1
                    : 0;
                if (unchanged == 2 || watch.ElapsedMilliseconds > timeoutMilliseconds)
                {
                    return text ?? last;
                }
                last = text;
                Thread.Sleep(150);
            }
        }

        static Page TopPage()
        {
            var main = Application.Current?.MainPage;
            return main?.Navigation.ModalStack.LastOrDefault() ?? main;
        }

        /// <summary>
        /// Counts the HTTP requests in flight in this process, as System.Net.Http's active-requests counter reports them.
        /// </summary>
        static void ListenToRequests()
        {
            var listener = new MeterListener
            {
                InstrumentPublished = (instrument, meters) =>
                {
                    if (instrument.Meter.Name == "System.Net.Http" && instrument.Name == "http.client.active_requests")
                    {
                        meters.EnableMeasurementEvents(instrument);
                    }
                }
            };
            listener.SetMeasurementEventCallback<long>((instrument, change, tags, state) => Interlocked.Add(ref _requests, change));
            listener.Start();
        }

        static void EnablePlatform(Element element)
        {
            if (element is VisualElement visual)
            {
                visual.IsPlatformEnabled = true;
            }
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
            {
                EnablePlatform(child);
            }
        }

        static void OnAlert(Page sender, AlertArguments args)
        {
            var answer = Show("Alert", args.Title, args.Message, args.Accept, args.Cancel);
            if (answer == null || answer == args.Accept || answer == args.Cancel)
            {
                args.SetResult(answer != null && answer == args.Accept);
                return;
            }
            args.Result.TrySetException(new InvalidOperationException($"The alert \"{args.Title}\" has no button \"{answer}\"."));
        }

        static void OnActionSheet(Page sender, ActionSheetArguments args)
        {
            var buttons = new[] { args.Destruction }.Concat(args.Buttons ?? Enumerable.Empty<string>()).Concat(new[] { args.Cancel }).ToArray();
            var answer = Show("ActionSheet", args.Title, null, buttons);
            if (answer == null || buttons.Contains(answer))
            {
                args.SetResult(answer ?? args.Cancel);
                return;
            }
            args.Result.TrySetException(new InvalidOperationException($"The action sheet \"{args.Title}\" has no button \"{answer}\"."));
        }

        /// <summary>Records the dialog and returns the queued answer, if any.</summary>
        static string Show(string kind, string title, string message, params string[] buttons)
        {
            var parts = new[] { title, message, string.Join(" ", buttons.Where(b => b != null).Select(b => $"[{b}]")) };
            lock (_alerts)
            {
                _alerts.Add(kind + ": " + string.Join(" | ", parts.Where(p => !string.IsNullOrEmpty(p))));
                return _answers.Count > 0 ? _answers.Dequeue() : null;
            }
        }
    }
}
