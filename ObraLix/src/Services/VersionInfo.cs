namespace ObraLix.Services
{
    /// <summary>
    /// The installed application's version and build, as the platform reports them.
    /// </summary>
    public class VersionInfo
    {
        public string Version { get; set; }
        public string Build { get; set; }
    }
}
