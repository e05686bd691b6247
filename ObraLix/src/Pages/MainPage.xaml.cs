using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Resources;

namespace ObraLix.Pages
{
	[XamlFilePath("Pages/MainPage.xaml")]
	public partial class MainPage : Xamarin.Forms.MasterDetailPage
	{
		public MainPage ()
		{
			InitializeComponent ();
		}

		[GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
		private void InitializeComponent ()
		{
			Extensions.LoadFromXaml (this, typeof(MainPage));
		}
	}
}
