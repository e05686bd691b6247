// Stand-in for Com.OneSignal (the OneSignal push notification SDK).
// Only what ObraLix uses: this installation's ids, and opened notifications handed to the app.
using System;
using System.Collections.Generic;
using Com.OneSignal.Abstractions;

namespace Com.OneSignal.Abstractions
{
    /// <summary>
    /// Receives this installation's player id and push token (null while there is none).
    /// </summary>
    public delegate void IdsAvailableCallback(string playerID, string pushToken);
}

namespace Com.OneSignal
{
    public static class OneSignal
    {
        public static OneSignalImplementation Current { get; } = new OneSignalImplementation();
    }

    public sealed class OneSignalImplementation
    {
        /// <summary>
        /// One id for this installation, made when the process first asks for it.
        /// </summary>
        readonly string _playerId = Guid.NewGuid().ToString();

        /// <summary>
        /// Raised with an opened notification's additional data.
        /// </summary>
        public event Action<IDictionary<string, string>> NotificationOpened;

        /// <summary>
        /// Answers at once: there is no push service here, so the push token is null.
        /// </summary>
        public void IdsAvailable(IdsAvailableCallback callback)
        {
            callback?.Invoke(_playerId, null);
        }

        /// <summary>
        /// Delivers a notification the user opened, as the phone does, to the registered handlers.
        /// </summary>
        public void Open(IDictionary<string, string> data)
        {
            NotificationOpened?.Invoke(data);
        }
    }
}
