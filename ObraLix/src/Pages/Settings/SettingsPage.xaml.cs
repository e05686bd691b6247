/*
 * Xamarin.Forms page whose constructor only loads its XAML layout, compiled at build time.
 */
using Plugin.Iconize;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObraLix.Pages.Settings
{
	[XamlCompilationAttribute(XamlCompilationOptions.Compile)]
	public partial class SettingsPage : ContentPage
	{
		public SettingsPage()
		{
			// Without this call, the controls declared in XAML are never created.
			InitializeComponent();

		}
	}
}
