// Stand-in for Plugin.Multilingual (the device's language and culture).
// Only what ObraLix uses: CrossMultilingual.Current.DeviceCultureInfo, the culture of this machine.
using System.Globalization;

namespace Plugin.Multilingual
{
    public static class CrossMultilingual
    {
        public static Multilingual Current { get; } = new Multilingual();
    }

    public sealed class Multilingual
    {
        /// <summary>
        /// The user interface culture of this machine (of the calling thread).
        /// </summary>
        public CultureInfo DeviceCultureInfo => CultureInfo.CurrentUICulture;
    }
}
