/*
 * Code-behind for a Xamarin.Forms page whose layout comes from its compiled XAML.
 */
using ObraLix.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObraLix.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MonitorsPage : ContentPage
	{
		public MonitorsPage()
		{
	        // Builds the XAML-declared controls; must run before any of them are used.
	        InitializeComponent();
	    }
	}
}
