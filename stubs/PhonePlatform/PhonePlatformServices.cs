// Stands in for Xamarin.Forms.Platform.Android's platform services, ticker, device info and main thread: a phone
// running Android, where the caller's thread plays the main thread and System.Threading gives the timers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhonePlatform
{
    class PhonePlatformServices : IPlatformServices
    {
        static readonly HttpClient Http = new HttpClient();
        static readonly HashSet<Timer> Timers = new HashSet<Timer>();

        public bool IsInvokeRequired => false;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => action();

        public Ticker CreateTicker() => new PhoneTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();

        /// <summary>Android's sizes in sp for each named size.</summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 96;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 16;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            var response = await Http.GetAsync(uri, cancellationToken).ConfigureAwait(false);
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsStreamAsync(cancellationToken).ConfigureAwait(false);
        }

        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException("The stand-in phone has no isolated storage.");

        /// <summary>There is no browser to hand the address to.</summary>
        public void OpenUriAction(Uri uri) { }

        /// <summary>There is no activity to finish.</summary>
        public void QuitApplication() { }

        /// <summary>Calls back after each interval while the callback returns true, as Android's handler does.</summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ =>
            {
                if (callback())
                {
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                    return;
                }
                lock (Timers)
                {
                    Timers.Remove(timer);
                }
                timer.Dispose();
            });
            lock (Timers)
            {
                Timers.Add(timer);
            }
            timer.Change(interval, Timeout.InfiniteTimeSpan);
        }

        /// <summary>No native views here: one line of text at the element's font size, about half an em a character.</summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            var fontSize = (view as Label)?.FontSize ?? (view as Button)?.FontSize ?? (view as Entry)?.FontSize ?? 14;
            var text = (view as Label)?.Text ?? (view as Button)?.Text ?? (view as Entry)?.Text ?? string.Empty;
            var size = new Size(Math.Min(widthConstraint, text.Length * fontSize * 0.5), Math.Min(heightConstraint, fontSize * 1.5));
            return new SizeRequest(size);
        }

        class PhoneTicker : Ticker
        {
            Timer _timer;

            /// <summary>
            /// Animations are off, as on a phone whose animator scale is off: each one ends at once,
            /// inside the dispatcher, not on the timer's thread, which would race it.
            /// </summary>
            public override bool SystemEnabled => false;

            protected override void EnableTimer()
            {
                _timer = new Timer(_ =>
                {
                    lock (this)
                    {
                        SendSignals();
                    }
                }, null, 16, 16);
            }

            protected override void DisableTimer()
            {
                _timer?.Dispose();
                _timer = null;
            }
        }
    }

    /// <summary>
    /// The main thread's dispatcher: the app's code reaches the views from any thread (its awaits have
    /// no main thread to come back to), so what it dispatches (bindings, animations) runs at once on
    /// the caller's thread, but one thread at a time, as on the phone's one main thread.
    /// </summary>
    class PhoneDispatcher : IDispatcherProvider, IDispatcher
    {
        static readonly object MainThread = new object();

        public IDispatcher GetDispatcher(object context) => this;

        public bool IsInvokeRequired => !Monitor.IsEntered(MainThread);

        public void BeginInvokeOnMainThread(Action action)
        {
            lock (MainThread)
            {
                action();
            }
        }
    }

    /// <summary>
    /// The main thread's synchronization context, where the app's awaits come back to and its async void
    /// handlers count as operations. What is posted to it runs on the thread pool, as the awaits did before;
    /// it counts the handlers and the posted work not yet finished, so that the screen is read only once
    /// the app has done what the user started.
    /// </summary>
    class PhoneSynchronizationContext : SynchronizationContext
    {
        static int _operations;

        public static PhoneSynchronizationContext MainThread { get; } = new PhoneSynchronizationContext();

        /// <summary>True while an async void handler or a continuation of the main thread has not finished.</summary>
        public static bool Working => Volatile.Read(ref _operations) > 0;

        public override void OperationStarted() => Interlocked.Increment(ref _operations);

        public override void OperationCompleted() => Interlocked.Decrement(ref _operations);

        public override void Post(SendOrPostCallback d, object state)
        {
            OperationStarted();
            ThreadPool.QueueUserWorkItem(_ =>
            {
                SetSynchronizationContext(this);
                try
                {
                    d(state);
                }
                finally
                {
                    SetSynchronizationContext(null);
                    OperationCompleted();
                }
            });
        }
    }

    /// <summary>A 1080 x 1920 screen at density 3, held upright.</summary>
    class PhoneDeviceInfo : DeviceInfo
    {
        public PhoneDeviceInfo()
        {
            CurrentOrientation = DeviceOrientation.Portrait;
        }

        public override Size PixelScreenSize => new Size(1080, 1920);

        public override Size ScaledScreenSize => new Size(360, 640);

        public override double ScalingFactor => 3;
    }
}
