using System.CodeDom.Compiler;
using System.Linq;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObraLix.Pages
{
	[XamlFilePath("Pages/MenuPage.xaml")]
	[XamlCompilation(XamlCompilationOptions.Skip)]
	public partial class MenuPage : Xamarin.Forms.ContentPage
	{
		[GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
		ListView MerchantListView;

		[GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
		ListView MenuListView;

		public MenuPage ()
		{
			InitializeComponent ();
		}

		[GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
		private void InitializeComponent ()
		{
			Extensions.LoadFromXaml (this, typeof(MenuPage));
			MerchantListView = this.FindByName<ListView> ("MerchantListView");
			MenuListView = this.FindByName<ListView> ("MenuListView");
		}
	}
}
