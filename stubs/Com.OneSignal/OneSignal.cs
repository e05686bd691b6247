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

        Action<IDictionary<string, string>> _notificationOpened;
        IDictionary<string, string> _openedBeforeHandler;

        /// <summary>
        /// Sets the one handler of opened notifications (their additional data). A notification
        /// opened before there was a handler, the one that started the app, is handed to it now.
        /// </summary>
        public void HandleNotificationOpened(Action<IDictionary<string, string>> handler)
        {
            _notificationOpened = handler;
            var opened = _openedBeforeHandler;
            _openedBeforeHandler = null;
            if (handler != null && opened != null)
            {
                handler(opened);
            }
        }

        /// <summary>
        /// Answers at once: there is no push service here, so the push token is null.
        /// </summary>
        public void IdsAvailable(IdsAvailableCallback callback)
        {
            callback?.Invoke(_playerId, null);
        }

        /// <summary>
        /// Delivers a notification the user opened, as the phone does, to the handler, or keeps it
        /// for the handler to come.
        /// </summary>
        public void Open(IDictionary<string, string> data)
        {
            if (_notificationOpened == null)
            {
                _openedBeforeHandler = data;
            }
            else
            {
                _notificationOpened(data);
            }
        }
    }
}
