namespace ObraLix.Models.Users
{
    /// <summary>
    /// Mode for receiving notifications from devices
    /// </summary>
    public enum ReceiveNotificationsMode
    {
        /// <summary>
        /// Explicit numbers keep the stored preference stable; Favorites limits notifications to
        /// favourite devices.
        /// </summary>
        Disabled = 0,
        AllDevices = 1,
        Favorites = 2
    }
}
