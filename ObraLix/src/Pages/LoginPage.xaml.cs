using System.CodeDom.Compiler;
using System.Linq;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObraLix.Pages
{
	[XamlFilePath("Pages/LoginPage.xaml")]
	[XamlCompilation(XamlCompilationOptions.Skip)]
	public partial class LoginPage : Xamarin.Forms.ContentPage
	{
		[GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
		Controls.ExtendedEntry EntryUserName;

		[GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
		Controls.ExtendedEntry EntryPassword;

		[GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
		Button GetTokenButton;

		[GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
		Button SignInButton;
		public LoginPage ()
		{
			NavigationPage.SetHasNavigationBar (this, false);
			InitializeComponent ();
			EntryUserName.ReturnCommand = new Command (() => EntryPassword.Focus ());
		}

		[GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
		private void InitializeComponent ()
		{
			Extensions.LoadFromXaml (this, typeof(LoginPage));
			EntryUserName = this.FindByName<Controls.ExtendedEntry> ("EntryUserName");
			EntryPassword = this.FindByName<Controls.ExtendedEntry> ("EntryPassword");
			GetTokenButton = this.FindByName<Button> ("GetTokenButton");
			SignInButton = this.FindByName<Button> ("SignInButton");
		}
	}
}
