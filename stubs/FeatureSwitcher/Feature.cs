// Stand-in for FeatureSwitcher (feature toggles).
// Only Feature<T>.Is().Enabled; a feature is off until switched on with Feature<T>.Enable.
namespace FeatureSwitcher
{
    /// <summary>
    /// Marks a class as a feature.
    /// </summary>
    public interface IFeature
    {
    }

    public struct FeatureState
    {
        internal FeatureState(bool enabled)
        {
            Enabled = enabled;
        }

        public bool Enabled { get; }
    }

    public static class Feature<T> where T : IFeature
    {
        static volatile bool _enabled;

        public static FeatureState Is()
        {
            return new FeatureState(_enabled);
        }

        /// <summary>
        /// Switches the feature on or off for this process.
        /// </summary>
        public static void Enable(bool enabled = true)
        {
            _enabled = enabled;
        }
    }
}
