namespace ObraLix.Models.Alarms
{
    /// <summary>
    /// An alarm opened from a push notification, kept with the merchant it belongs to.
    /// </summary>
    public class PendingAlarm
    {
        public PendingAlarm(string merchantId, string alarmId)
        {
            MerchantId = merchantId;
            AlarmId = alarmId;
        }

        public string MerchantId { get; }
        public string AlarmId { get; }
    }
}
