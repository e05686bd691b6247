using SlideOverKit;
using Xamarin.Forms.Xaml;

namespace ObraLix.Views
{
    /// <summary>
    /// The alarms filter panel. Its BindingContext is the AlarmsViewModel, copied in by AlarmsPage;
    /// a tapped choice runs FilterCommand, whose "CloseFilterAlarms" message closes the panel.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FilterAlarmsView : SlideMenuView
    {
        public FilterAlarmsView()
        {
            InitializeComponent();
        }
    }
}
