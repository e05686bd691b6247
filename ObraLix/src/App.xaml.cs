using ObraLix.DataServices.Notifications;
using ObraLix.Services.Interfaces;
using ObraLix.ViewModels.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObraLix
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();

            ViewModelLocator.Instance.RegisterServices();
        }

        protected override async void OnStart()
        {
            base.OnStart();

            await ViewModelLocator.Instance.Resolve<INavigationService>().InitializeAsync();

            // After the first page, so that a notification that started the app opens over it.
            ViewModelLocator.Instance.Resolve<IPushNotificationService>().Init();
        }
    }
}
