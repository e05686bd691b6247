/*
 * Code-behind for a Xamarin.Forms page built from XAML compiled at build time, connecting a
 * timeline list tap and two button clicks to handlers.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObraLix.Pages.CustomDevices
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TalronixMonitorDetailPage
    {
        public TalronixMonitorDetailPage()
        {
            // Builds the controls declared in the XAML; it must run before any named element is
            // touched, or those generated fields stay null.
            InitializeComponent();
        }

        private void timelineListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {

        }

        private void GeneralButtonClicked(object sender, EventArgs e)
        {

        }

        private void TimelineButtonClicked(object sender, EventArgs e)
        {
          
        }
    }
}
