/*
 * Collects icon name strings as compile-time constants, each keyed by the role it plays; some
 * roles share a single name, so changing one shared string changes every role that uses it.
 */
namespace ObraLix.Resources
{
    public static class IconsStrings
    {

        public const string CLOUD = "fas-cloud";

        public const string HOME = "fas-home";

        public const string SIGNAL = "fas-wifi";

        public const string SETTINGS = "fas-cogs";

        public const string TRANSACTIONS = "fas-euro-sign";

        public const string MERCHANT = "fas-building";

        public const string ANGLE_UP = "fas-angle-up";

        public const string ANGLE_DOWN = "fas-angle-down";

        public const string STOCK = "fas-shopping-cart";

        /// <summary>
        /// Same string as TRANSACTIONS, so sales and transactions show the same icon.
        /// </summary>
        public const string SALES = "fas-euro-sign";

        public const string COUNTERS = "fas-database";

        public const string GENERAL = "fas-info-circle";

        public const string ALARM = "fas-bell";
        /// <summary>
        /// Shares "fas-check" with HEALTHY, so a closed alarm and a healthy device look the same.
        /// </summary>
        public const string ALARM_CLOSED = "fas-check";

        public const string ALARM_SLASH = "fas-bell-slash";
        public const string NOTIFICATION = "fas-envelope";

        public const string HEALTHY = "fas-check";

        public const string WARNING = "fas-exclamation-circle";

        public const string DEVICE_ERROR = "fas-times";

        public const string ONLINE = "fas-thumbs-up";

        public const string OFFLINE = "fas-thumbs-down";

        public const string FAVORITE = "fas-star";

        /// <summary>
        /// Same icon name as FAVORITE but with the "far" prefix instead of "fas", giving the off
        /// state of the star.
        /// </summary>
        public const string UNFAVORITE = "far-star";

        /// <summary>
        /// FILLING_QUARTER through FILLING_FULL form a four-step fill scale: quarter, half, three
        /// quarters, full.
        /// </summary>
        public const string FILLING_QUARTER = "fas-thermometer-quarter";
        public const string FILLING_HALF = "fas-thermometer-half";

        public const string FILLING_3QUARTER = "fas-thermometer-three-quarters";
        public const string FILLING_FULL = "fas-thermometer-full";

        public const string CIRCLE = "fas-circle";

        public const string SEARCH = "fas-search";

        public const string REFRESH = "fas-sync";

        public const string FILTER = "fas-filter";
        public const string SORT = "fas-sort";

        public const string RADIOBUTTON_CHECKED = "fas-dot-circle";
        /// <summary>
        /// Same string as CIRCLE; RADIOBUTTON_CHECKED uses "fas-dot-circle" for the selected state.
        /// </summary>
        public const string RADIOBUTTON_UNCHECKED = "fas-circle";
    }
}
