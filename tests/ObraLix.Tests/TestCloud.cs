using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using CloudApi;
using Microsoft.AspNetCore.Builder;
using ObraLix.Helpers;
using Xamarin.Essentials;

namespace ObraLix.Tests
{
    /// <summary>
    /// The stand-in cloud API on a copy of cloud-data.json, with the app pointed at it, no kept
    /// session and today fixed at 2026-03-11 12:00.
    /// </summary>
    public sealed class TestCloud : IDisposable
    {
        public static readonly DateTime Now = new DateTime(2026, 3, 11, 12, 0, 0);

        private readonly WebApplication _server;

        public string DataFile { get; } = Path.Combine(Path.GetTempPath(), $"obralix-{Guid.NewGuid():N}.json");

        public TestCloud()
        {
            File.Copy(Path.Combine(AppContext.BaseDirectory, "cloud-data.json"), DataFile);
            _server = CloudServer.Start(DataFile, 0);
            AppSettings.ApiUrl = _server.Urls.First() + "/";
            AppSettings.UseSampleData = false;
            ObraLix.Helpers.TimeProvider.Current = new FixedTime();
            SecureStorage.RemoveAll();
        }

        public JsonNode Data => JsonNode.Parse(File.ReadAllText(DataFile));

        /// <summary>
        /// Rewrites the data file; the server reads it again on the next request.
        /// </summary>
        public void Change(Action<JsonNode> change)
        {
            var data = Data;
            change(data);
            File.WriteAllText(DataFile, data.ToJsonString());
        }

        public void Dispose()
        {
            _server.StopAsync().Wait();
            File.Delete(DataFile);
        }

        private class FixedTime : ObraLix.Helpers.TimeProvider
        {
            public override DateTime Now => TestCloud.Now;
        }
    }
}
