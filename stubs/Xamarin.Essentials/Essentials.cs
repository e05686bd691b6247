// Stand-in for Xamarin.Essentials (the phone's secure storage and device and app facts).
// Only what ObraLix uses; storage is in memory for this process, and the facts are those of this machine.
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Key/value storage, kept in memory.
    /// </summary>
    public static class SecureStorage
    {
        static readonly ConcurrentDictionary<string, string> _values = new ConcurrentDictionary<string, string>();

        /// <summary>
        /// The stored value, or null when the key has none.
        /// </summary>
        public static Task<string> GetAsync(string key)
        {
            CheckKey(key);
            _values.TryGetValue(key, out var value);
            return Task.FromResult(value);
        }

        public static Task SetAsync(string key, string value)
        {
            CheckKey(key);
            _values[key] = value ?? throw new ArgumentNullException(nameof(value));
            return Task.CompletedTask;
        }

        /// <summary>
        /// True when the key had a value.
        /// </summary>
        public static bool Remove(string key)
        {
            CheckKey(key);
            return _values.TryRemove(key, out _);
        }

        public static void RemoveAll()
        {
            _values.Clear();
        }

        static void CheckKey(string key)
        {
            if (string.IsNullOrWhiteSpace(key))
                throw new ArgumentNullException(nameof(key));
        }
    }

    /// <summary>
    /// A device platform; prints as its name.
    /// </summary>
    public readonly struct DevicePlatform
    {
        readonly string _name;

        DevicePlatform(string name)
        {
            _name = name;
        }

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");

        public override string ToString()
        {
            return _name ?? string.Empty;
        }
    }

    public static class DeviceInfo
    {
        /// <summary>
        /// Android: the stand-in phone is an Android device.
        /// </summary>
        public static DevicePlatform Platform => DevicePlatform.Android;

        /// <summary>
        /// The operating system version of this machine.
        /// </summary>
        public static string VersionString => Environment.OSVersion.Version.ToString();
    }

    public static class AppInfo
    {
        static readonly Version _version = Assembly.GetEntryAssembly()?.GetName().Version ?? new Version(0, 0, 0, 0);

        /// <summary>
        /// Major.Minor.Build of the entry assembly's version.
        /// </summary>
        public static string VersionString => _version.ToString(3);

        /// <summary>
        /// The revision of the entry assembly's version.
        /// </summary>
        public static string BuildString => _version.Revision.ToString();
    }
}
