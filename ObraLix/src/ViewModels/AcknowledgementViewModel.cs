using ObraLix.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObraLix.ViewModels
{
    /// <summary>
    /// The licences of the packages the app uses; tapping one opens its package page.
    /// </summary>
    public class AcknowledgementViewModel : ViewModelBase
    {
        public AcknowledgementViewModel()
        {
            ItemSelectedCommand = new Command<License>(license => Device.OpenUri(new Uri(license.Url)));
        }

        public ICommand ItemSelectedCommand { get; }

        public List<License> Licenses { get; } = new List<License>
        {
            new License("Xamarin.Forms", "MIT"),
            new License("Newtonsoft.Json", "MIT"),
            new License("Flurl.Http", "MIT"),
            new License("Humanizer.Core", "MIT"),
            new License("OxyPlot.Core", "MIT"),
            new License("Microsoft.Extensions.DependencyInjection", "MIT")
        };
    }

    /// <summary>
    /// A package and its licence; Url is the package's page on nuget.org.
    /// </summary>
    public class License
    {
        public License(string title, string licenseType)
        {
            Title = title;
            LicenseType = licenseType;
        }

        public string Title { get; }
        public string LicenseType { get; }
        public string Url => $"https://www.nuget.org/packages/{Title}";
    }
}
