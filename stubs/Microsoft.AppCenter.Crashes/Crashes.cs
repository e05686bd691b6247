// Stand-in for Microsoft.AppCenter.Crashes (App Center crash and error reporting).
// Only Crashes.TrackError; with no App Center here, a tracked error is written to standard error.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        /// <summary>
        /// Reports a handled error, with optional properties, on standard error.
        /// </summary>
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            var text = "Crashes.TrackError: " + exception;
            if (properties != null && properties.Count > 0)
                text += Environment.NewLine + "  properties: " + string.Join(", ", properties.Select(p => p.Key + "=" + p.Value));
            Console.Error.WriteLine(text);
        }
    }
}
