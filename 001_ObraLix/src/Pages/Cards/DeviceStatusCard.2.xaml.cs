using ObraLix.Services.Interfaces;
using ObraLix.ViewModels;
using ObraLix.ViewModels.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObraLix.Pages.Cards
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeviceStatusCard : BaseCard
    {
        
    }
}
