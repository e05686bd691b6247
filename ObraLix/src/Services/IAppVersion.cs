/*
 * Contract returning the app's version details as a VersionInfo.
 */
namespace ObraLix.Services
{
    public interface IAppVersion
    {
        VersionInfo GetVersionInfo();
    }
}
