using System;

namespace ObraLix.Helpers
{
    /// <summary>
    /// The app's settings. Off the phone the environment sets them: OBRALIX_API_URL (the cloud
    /// API's root) and OBRALIX_SAMPLE_DATA=1 (run on the sample-data services).
    /// </summary>
    public static class AppSettings
    {
        public static string ApiUrl { get; set; } = Environment.GetEnvironmentVariable("OBRALIX_API_URL") ?? "http://localhost:5080/";

        /// <summary>
        /// The app code every data request sends as pCodApp.
        /// </summary>
        public static string AppCode { get; set; } = "OBRALIX";

        public static bool UseSampleData { get; set; } = Environment.GetEnvironmentVariable("OBRALIX_SAMPLE_DATA") == "1";
    }
}
