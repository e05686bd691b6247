/*
 * Card view derived from BaseCard; its layout comes entirely from its build-time-compiled XAML.
 */
using ObraLix.Helpers;
using ObraLix.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObraLix.Pages.Cards
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeviceStatusCard : BaseCard
    {
        public DeviceStatusCard()
        {
            // Named XAML elements stay null until this call creates them.
            InitializeComponent();
        }
    }
}
