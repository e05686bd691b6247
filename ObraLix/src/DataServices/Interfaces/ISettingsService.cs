/*
 * Holds session-wide settings: the login name and token, the current user and merchant, the
 * merchant list and a notification flag, plus members to save a pending alarm by merchant and
 * alarm id, test for one, read it and empty it.
 */
using ObraLix.Models.Alarms;
using ObraLix.Models.Merchants;
using ObraLix.Models.Users;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObraLix.DataServices.Interfaces
{
    public interface ISettingsService
    {
        string Username { get; set; }
        string AuthorizationToken { get; set; }
        User CurrentUser { get; set; }
        Merchant CurrentMerchant { get; set; }
        List<Merchant> MerchantList { get; set; }
        bool ReceiveNotifications { get; set; }
        #region Custom archive

        void RemoveAll();

        #endregion
        void SavePendingAlarms(string merchantId, string idAlarm);
        Task<bool> HasAlarmPending();
        Task<PendingAlarm> GetPendingAlarm();
        void EmptyPendingAlarm();
    }
}
