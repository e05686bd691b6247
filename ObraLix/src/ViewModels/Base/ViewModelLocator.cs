/*
 * A single container over Microsoft.Extensions.DependencyInjection, reached through Instance.
 * Registrations go into a service collection, and the provider is built lazily on the first
 * Resolve after any change. Each registration discards a built provider, so the next Resolve
 * rebuilds it and singletons made by the old one are not reused. View model constructors resolve
 * services here, so RegisterServices has to run before the first page is created.
 */
using Microsoft.Extensions.DependencyInjection;
using ObraLix.DataServices;
using ObraLix.DataServices.Authentication;
using ObraLix.DataServices.Base;
using ObraLix.DataServices.Devices;
using ObraLix.DataServices.Fake;
using ObraLix.DataServices.Interfaces;
using ObraLix.DataServices.Notifications;
using ObraLix.Helpers;
using ObraLix.Services;
using ObraLix.Services.Interfaces;
using System;
using System.Linq;
using System.Reflection;

namespace ObraLix.ViewModels.Base
{
    /// <summary>
    /// The app's container: services are single instances, view models are created anew on each
    /// Resolve.
    /// </summary>
    public class ViewModelLocator
    {
        public static ViewModelLocator Instance { get; } = new ViewModelLocator();

        private IServiceCollection _services = new ServiceCollection();
        private IServiceProvider _provider;

        /// <summary>
        /// Starts a new container with the app's services, the sample-data ones or those over the
        /// cloud API as AppSettings.UseSampleData says, and every view model.
        /// </summary>
        public void RegisterServices()
        {
            // A fresh collection means a second call replaces all earlier registrations, including
            // any made through Register.
            _services = new ServiceCollection();
            _provider = null;

            Register<INavigationService, NavigationService>();
            Register<IDialogService, DialogService>();
            Register<ISettingsService, SettingsService>();

            if (AppSettings.UseSampleData)
            {
                Register<IAuthenticationService, FakeAuthenticationService>();
                Register<IDevicesService, FakeDevicesService>();
                Register<IPushNotificationService, FakePushNotificationService>();
            }
            else
            {
                // Registered through a factory because its constructor takes the API address from
                // AppSettings.
                _services.AddSingleton<IRequestProvider>(_ => new RequestProvider(AppSettings.ApiUrl));
                Register<IAuthenticationService, AuthenticationService>();
                Register<IDevicesService, DevicesService>();
                Register<IPushNotificationService, OneSignalService>();
            }

            // Each non-abstract ViewModelBase subclass in the view models' assembly is registered
            // under its own type, so a new view model needs no line here.
            foreach (var viewModel in typeof(ViewModelBase).GetTypeInfo().Assembly.GetTypes()
                .Where(t => t.IsSubclassOf(typeof(ViewModelBase)) && !t.IsAbstract))
            {
                _services.AddTransient(viewModel);
            }
        }

        public void Register<TInterface, TImplementation>() where TInterface : class where TImplementation : class, TInterface
        {
            _services.AddSingleton<TInterface, TImplementation>();
            // Drops the built provider so that the next Resolve includes this registration.
            _provider = null;
        }

        public T Resolve<T>() => (T)Resolve(typeof(T));

        public object Resolve(Type type)
        {
            // Built on demand; between registrations the same provider, and so the same
            // singletons, serve every call.
            if (_provider == null)
                _provider = _services.BuildServiceProvider();
            // An unregistered type throws InvalidOperationException instead of returning null.
            return _provider.GetRequiredService(type);
        }
    }
}
