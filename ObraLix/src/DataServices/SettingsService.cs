/*
 * Persists session settings in the platform secure store through Xamarin.Essentials SecureStorage,
 * one string per key. The merchant, merchant list, user and notification flag are stored as
 * Json.NET JSON and parsed again on every read, so each read returns a new object and nothing is
 * cached. Property accessors block on the async store with Result and Wait. Any exception, a parse
 * failure included, is reported to App Center Crashes. A failed read then returns null (false for
 * the flag), and a failed write is dropped. The pending alarm is kept under two separate keys.
 */
using System;
using System.Collections.Generic;

using ObraLix.DataServices.Interfaces;
using ObraLix.Models.Merchants;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using ObraLix.Models.Users;
using System.Threading.Tasks;
using Xamarin.Essentials;
using ObraLix.Models.Alarms;

namespace ObraLix.DataServices
{
    public class SettingsService : ISettingsService
    {
        /// <summary>
        /// These key strings name entries already saved on devices. Renaming any of them leaves
        /// earlier saved values unreachable.
        /// </summary>
        private const string UsernameKey = "username";

        private const string CurrentMerchantKey = "currentMerchant";
        private const string CurrentUserKey = "currentUser";
        private const string AccessTokenKey = "AccesToken";
        private const string MerchantListKey = "MerchantList";

        private const string ReceiveNotificationsKey = "ReceiveNotifications";

        private const string MerchantId_Key = "merchantId";
        private const string AlarmId_Key = "alarmPending";

        public string Username
        {
            get
            {
                try
                {
                    // Blocks the caller until the secure store answers. A null result means
                    // nothing is stored under the key.
                    return SecureStorage.GetAsync(UsernameKey).Result;
                }
                catch (Exception ex)
                {
                    Crashes.TrackError(ex);
                    return null;
                }
            }

            set
            {
                try
                {
                    // Wait blocks until the write ends. Any exception it raises is logged and
                    // swallowed, so the caller cannot tell the write failed.
                    SecureStorage.SetAsync(UsernameKey, value).Wait();
                }
                catch (Exception ex)
                {
                    Crashes.TrackError(ex);
                }
            }
        }

        public string AuthorizationToken
        {
            get
            {
                try
                {
                    return SecureStorage.GetAsync(AccessTokenKey).Result;
                }
                catch (Exception ex)
                {
                    Crashes.TrackError(ex);
                    return null;
                }
            }

            set
            {
                try
                {
                    SecureStorage.SetAsync(AccessTokenKey, value).Wait();
                }
                catch (Exception ex)
                {
                    Crashes.TrackError(ex);
                }
            }
        }

        public Merchant CurrentMerchant
        {
            get
            {
                try
                {
                    // If nothing is stored or the JSON does not fit Merchant, the read or parse
                    // throws and the catch turns it into null.
                    return JsonConvert.DeserializeObject<Merchant>(SecureStorage.GetAsync(CurrentMerchantKey).Result);
                }
                catch (Exception ex)
                {
                    Crashes.TrackError(ex);
                    return null;
                }

            }

            set
            {
                try
                {
                    var json = JsonConvert.SerializeObject(value);
                    SecureStorage.SetAsync(CurrentMerchantKey, json).Wait();
                }
                catch (Exception ex)
                {
                    Crashes.TrackError(ex);
                }
            }
        }

        public List<Merchant> MerchantList
        {
            get
            {
                try
                {
                    // Gives null rather than an empty list when nothing usable is stored, so
                    // callers must check for null.
                    return JsonConvert.DeserializeObject<List<Merchant>>(SecureStorage.GetAsync(MerchantListKey).Result);
                }
                catch (Exception ex)
                {
                    Crashes.TrackError(ex);
                    return null;
                }

            }

            set
            {
                try
                {
                    var json = JsonConvert.SerializeObject(value);
                    SecureStorage.SetAsync(MerchantListKey, json).Wait();
                }
                catch (Exception ex)
                {
                    Crashes.TrackError(ex);
                }
            }
        }

        public User CurrentUser
        {
            get
            {
                try
                {
                    return JsonConvert.DeserializeObject<User>(SecureStorage.GetAsync(CurrentUserKey).Result);
                }
                catch (Exception ex)
                {
                    Crashes.TrackError(ex);
                    return null;
                }

            }

            set
            {
                try
                {
                    var json = JsonConvert.SerializeObject(value);
                    SecureStorage.SetAsync(CurrentUserKey, json).Wait();
                }
                catch (Exception ex)
                {
                    Crashes.TrackError(ex);
                }
            }
        }

        public bool ReceiveNotifications
        {
            get
            {
                try
                {
                    // Stored as the JSON text true or false. When the read or parse throws, the
                    // flag reads as false.
                    return JsonConvert.DeserializeObject<bool>(SecureStorage.GetAsync(ReceiveNotificationsKey).Result);
                }
                catch (Exception ex)
                {
                    Crashes.TrackError(ex);
                    return false;
                }
            }
            set
            {
                try
                {
                    string json = JsonConvert.SerializeObject(value);
                    SecureStorage.SetAsync(ReceiveNotificationsKey, json).Wait();
                }
                catch (Exception ex)
                {
                    Crashes.TrackError(ex);
                }
            }
        }


        public void RemoveAll()
        {
            // Clears every entry in the app's secure store, including the username, the token and
            // any pending alarm, not only the keys named here.
            SecureStorage.RemoveAll();
        }


        /// <summary>
        /// async void, so the caller cannot await these writes and they may still be running when
        /// it returns. The merchant id is written first. Because HasAlarmPending checks only the
        /// alarm id, it reports a pending alarm only after both writes.
        /// </summary>
        public async void SavePendingAlarms(string merchantId, string idAlarm)
        {
            await SecureStorage.SetAsync(MerchantId_Key, merchantId);
            await SecureStorage.SetAsync(AlarmId_Key, idAlarm);
        }



        public async Task<bool> HasAlarmPending()
        {
            var alarmId = await SecureStorage.GetAsync(AlarmId_Key);
            // Only the alarm id is checked; an absent or empty value means no alarm is pending.
            return !string.IsNullOrEmpty(alarmId);
        }



        public async Task<PendingAlarm> GetPendingAlarm()
        {
            var merchantId = await SecureStorage.GetAsync(MerchantId_Key);
            var alarmId = await SecureStorage.GetAsync(AlarmId_Key);
            // Each value is null when its key is absent, and the object is built even then.
            // HasAlarmPending is the call that tells whether an alarm exists.
            return new PendingAlarm(merchantId, alarmId);
        }

        public void EmptyPendingAlarm()
        {
            // Both keys are removed, so a later HasAlarmPending returns false.
            SecureStorage.Remove(AlarmId_Key);
            SecureStorage.Remove(MerchantId_Key);
        }
    }
}
