using ObraLix.Services;

namespace ObraLix.Droid
{
    /// <summary>
    /// Reports the installed version as Android's package info would: the version name (major.minor)
    /// and the build number, here read off the head assembly's version.
    /// </summary>
    public class AppVersion : IAppVersion
    {
        public VersionInfo GetVersionInfo()
        {
            var version = typeof(AppVersion).Assembly.GetName().Version;
            return new VersionInfo
            {
                Version = $"{version.Major}.{version.Minor}",
                Build = version.Build.ToString()
            };
        }
    }
}
