using FeatureSwitcher;

namespace ObraLix.Helpers
{
    /// <summary>
    /// Shows the recharges chart on the sales card when switched on.
    /// </summary>
    public class RecharguesInSalesFeature : IFeature
    {
    }
}
