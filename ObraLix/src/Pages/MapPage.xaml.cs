using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Xml;

namespace ObraLix.Pages
{
	[XamlFilePath("Pages/MapPage.xaml")]
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MapPage : Xamarin.Forms.ContentPage
	{
		public MapPage ()
		{
			InitializeComponent ();
		}

		[GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
		private void InitializeComponent ()
		{
			if (Xamarin.Forms.Internals.ResourceLoader.CanProvideContentFor (new Xamarin.Forms.Internals.ResourceLoader.ResourceLoadingQuery {  AssemblyName = typeof(MapPage).GetTypeInfo ().Assembly.GetName (), ResourcePath = "Pages/MapPage.xaml" })) {
				__InitComponentRuntime ();
				return;
			}
			if ((Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider != null) && (Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider (GetType ()) != null)) {
				__InitComponentRuntime ();
				return;
			}
			var __ValueProvider0 = new Helpers.TranslateExtension ();
			var __BindingValueProvider0 = new Xamarin.Forms.Xaml.BindingExtension ();
			var __BehaviorValueProvider0 = new ObraLix.Behaviors.MapBehavior ();
			var __Content = new Xamarin.Forms.Maps.Map ();
			var __nameScope = new Xamarin.Forms.Internals.NameScope ();
			Xamarin.Forms.Internals.NameScope.SetNameScope (this, __nameScope);
			__ValueProvider0.Text = "Location";
			var __ValueProvider0_Target = new Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider (new object[] {
				this
			}, Xamarin.Forms.Page.TitleProperty, __nameScope);
			var __ValueProvider0_Services = new Xamarin.Forms.Xaml.Internals.XamlServiceProvider ();
			__ValueProvider0_Services.Add (typeof(Xamarin.Forms.Xaml.IProvideValueTarget), __ValueProvider0_Target);
			__ValueProvider0_Services.Add (typeof(Xamarin.Forms.Xaml.IReferenceProvider), __ValueProvider0_Target);
			var ns = new Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver ();
			ns.Add ("", "http://xamarin.com/schemas/2014/forms");
			ns.Add ("x", "http://schemas.microsoft.com/winfx/2009/xaml");
			ns.Add ("behaviors", "clr-namespace:ObraLix.Behaviors;assembly=ObraLix");
			ns.Add ("maps", "clr-namespace:Xamarin.Forms.Maps;assembly=Xamarin.Forms.Maps");
			ns.Add ("i18n", "clr-namespace:ObraLix.Helpers;assembly=ObraLix");
			__ValueProvider0_Services.Add (typeof(Xamarin.Forms.Xaml.IXamlTypeResolver), new Xamarin.Forms.Xaml.Internals.XamlTypeResolver (ns, typeof(MapPage).GetTypeInfo ().Assembly));
			__ValueProvider0_Services.Add (typeof(Xamarin.Forms.Xaml.IXmlLineInfoProvider), new Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider (new Xamarin.Forms.Xaml.XmlLineInfo (8, 14)));
			object __ValueProvider0_Xaml_I;
			__ValueProvider0_Xaml_I = ((Xamarin.Forms.Xaml.IMarkupExtension)__ValueProvider0).ProvideValue (__ValueProvider0_Services);
			Title = (string)__ValueProvider0_Xaml_I;
			__Content.SetValue (Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			__Content.SetValue (Xamarin.Forms.View.VerticalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
			__Content.SetValue (Xamarin.Forms.VisualElement.HeightRequestProperty, 300d);
			__Content.SetValue (Xamarin.Forms.Maps.Map.HasScrollEnabledProperty, true);
			__Content.SetValue (Xamarin.Forms.Maps.Map.HasZoomEnabledProperty, true);
			__BindingValueProvider0.Path = "DevicesInfo";
			var __BindingValueProvider0_I = ((Xamarin.Forms.Xaml.IMarkupExtension<BindingBase>)__BindingValueProvider0).ProvideValue (null);
			__BehaviorValueProvider0.SetBinding (ObraLix.Behaviors.MapBehavior.ItemsSourceProperty, __BindingValueProvider0_I);
			((System.Collections.Generic.ICollection<Behavior>)__Content.GetValue (VisualElement.BehaviorsProperty)).Add (__BehaviorValueProvider0);
			Content = __Content;
		}

		private void __InitComponentRuntime ()
		{
			Extensions.LoadFromXaml (this, typeof(MapPage));
		}
	}
}
