/*
 * Content page code-behind with build-time-compiled XAML; construction just loads the markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObraLix.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class EventTimeLinePage : ContentPage
	{
        public EventTimeLinePage ()
		{
			InitializeComponent ();
		}
	}
}
