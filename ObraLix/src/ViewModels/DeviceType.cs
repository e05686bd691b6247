/*
 * Sort and group-by options for device lists: Name, Model or Localization.
 */
namespace ObraLix.ViewModels
{
    public enum SortDeviceType
    {
        Name,
    }

    public enum GroupByDeviceType
    {
        Model,
        Localization,
    }
}
