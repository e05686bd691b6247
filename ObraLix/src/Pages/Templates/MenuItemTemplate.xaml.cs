/*
 * Reusable content view whose layout comes entirely from its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObraLix.Pages.Templates {
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class MenuItemTemplate : ContentView {
		public MenuItemTemplate ()
		{
			// Builds the XAML-defined children; named elements are unset before this.
			InitializeComponent ();
		}
	}
}
