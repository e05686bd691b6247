/*
 * Code-behind for a XAML-compiled page whose constructor only builds the visual tree declared in
 * markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using ObraLix.Helpers;
using ObraLix.Pages.Cards;

namespace ObraLix.Pages.CustomDevices
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CashlogyMonitorDetailPage : ContentPage
    {
        public CashlogyMonitorDetailPage ()
		{
			// Named XAML elements stay null until this call builds them.
			InitializeComponent ();
        }
    }
}
