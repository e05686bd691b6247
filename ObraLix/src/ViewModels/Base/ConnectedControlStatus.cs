namespace ObraLix.ViewModels.Base
{
    /// <summary>
    /// Screen states of a page bound to server data; each value selects which content the page
    /// shows.
    /// </summary>
    public enum ConnectedControlStatus
    {
        /// <summary>
        /// Everything is OK
        /// </summary>
        Normal,
        /// <summary>
        /// Loading data
        /// </summary>
        Loading,
        /// <summary>
        /// The request has failed
        /// </summary>
        Error,
        /// <summary>
        /// There's no internet connection
        /// </summary>
        NoInternet,
        /// <summary>
        /// There's no data to load
        /// </summary>
        NoData
    }
}
