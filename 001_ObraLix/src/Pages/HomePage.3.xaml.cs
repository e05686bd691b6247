using System.CodeDom.Compiler;
using System.Linq;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Xml;

namespace ObraLix.Pages
{
	public partial class HomePage : SlideOverKit.MenuContainerPage
	{
		/// <summary>
		/// Loads the page's markup at run time and then looks up each named element. Each name
		/// passed to FindByName must match an x:Name in the markup, or that field stays null.
		/// </summary>
		void __InitComponentRuntime ()
		{
			// This has to run first, because the named elements exist only once the markup has
			// been loaded.
			Extensions.LoadFromXaml (this, typeof(HomePage));
			SortButton = this.FindByName<Plugin.Iconize.IconToolbarItem> ("SortButton");
			devicesErrorButton = this.FindByName<Controls.StateToggleButton> ("devicesErrorButton");
			HealthyDevicesList = this.FindByName<ListView> ("HealthyDevicesList");
			NotHealthyDevicesList = this.FindByName<ListView> ("NotHealthyDevicesList");
		}

		/// <summary>
		/// Builds the group header cell for a grouped list: a grid with a light gray background
		/// holding one label. cz builds the same header, so a change to one usually belongs in
		/// both.
		/// </summary>
		class cx
		{
			/// <summary>
			/// Must be set before LoadDataTemplate runs, because Concat throws
			/// ArgumentNullException on a null array. The values follow the new elements in the
			/// chain handed to resource lookups.
			/// </summary>
			public object[] parentValues;
			public HomePage root;

			internal object LoadDataTemplate ()
			{
				var __ValueProvider0 = new Xamarin.Forms.Xaml.StaticResourceExtension ();
				var __TextBinding0 = new Xamarin.Forms.Xaml.BindingExtension ();
				var __ValueProvider1 = new Xamarin.Forms.Xaml.StaticResourceExtension ();
				var group_TextLabel1 = new Xamarin.Forms.Label ();
				var group_BorderBox1 = new Xamarin.Forms.Grid ();
				var __Cell0 = new Xamarin.Forms.ViewCell ();
				var __nameScope = new Xamarin.Forms.Internals.NameScope ();
				// Each cell gets its own name scope, so names inside one row never clash with
				// another row.
				Xamarin.Forms.Internals.NameScope.SetNameScope (__Cell0, __nameScope);
				__ValueProvider0.Key = "LightGrayColor";
				var __ValueProvider0_Xaml = __ValueProvider0;
				// The chain runs from the innermost element outward (grid, cell, then
				// parentValues). StaticResource searches these in order for "LightGrayColor", and
				// the lookup fails if no element or application resource defines the key.
				var __ValueProvider0_Target = new Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider (new object[] {
					group_BorderBox1,
					__Cell0
				}.Concat (parentValues).ToArray (), Xamarin.Forms.VisualElement.BackgroundColorProperty, __nameScope);
				var __ValueProvider0_Services = new Xamarin.Forms.Xaml.Internals.XamlServiceProvider ();
				__ValueProvider0_Services.Add (typeof(Xamarin.Forms.Xaml.IProvideValueTarget), __ValueProvider0_Target);
				__ValueProvider0_Services.Add (typeof(Xamarin.Forms.Xaml.IReferenceProvider), __ValueProvider0_Target);
				var ns0 = new Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver ();
				ns0.Add ("", "http://xamarin.com/schemas/2014/forms");
				ns0.Add ("x", "http://schemas.microsoft.com/winfx/2009/xaml");
				ns0.Add ("controls", "clr-namespace:ObraLix.Controls;assembly=ObraLix");
				ns0.Add ("behaviors", "clr-namespace:ObraLix.Behaviors;assembly=ObraLix");
				ns0.Add ("iconize", "clr-namespace:Plugin.Iconize;assembly=Plugin.Iconize");
				ns0.Add ("i18n", "clr-namespace:ObraLix.Helpers;assembly=ObraLix");
				ns0.Add ("modelDevices", "clr-namespace:ObraLix.Models.Devices");
				ns0.Add ("resources", "clr-namespace:ObraLix.Resources");
				ns0.Add ("templates", "clr-namespace:ObraLix.Pages.Templates");
				ns0.Add ("t", "clr-namespace:SlideOverKit;assembly=SlideOverKit");
				__ValueProvider0_Services.Add (typeof(Xamarin.Forms.Xaml.IXamlTypeResolver), new Xamarin.Forms.Xaml.Internals.XamlTypeResolver ((System.Xml.IXmlNamespaceResolver)ns0, typeof(cx).GetTypeInfo ().Assembly));
				// This position is used only to point error reports at the right spot in the
				// markup.
				__ValueProvider0_Services.Add (typeof(Xamarin.Forms.Xaml.IXmlLineInfoProvider), new Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider (new Xamarin.Forms.Xaml.XmlLineInfo (181, 39)));
				object __ValueProvider0_Xaml_I;
				__ValueProvider0_Xaml_I = ((Xamarin.Forms.Xaml.IMarkupExtension)__ValueProvider0_Xaml).ProvideValue (__ValueProvider0_Services);
				// The resource must hold a Color, or this cast throws InvalidCastException.
				group_BorderBox1.BackgroundColor = (Xamarin.Forms.Color)__ValueProvider0_Xaml_I;
				// Uniform padding: Thickness(3) gives 3 units on the left, top, right and bottom.
				group_BorderBox1.SetValue (Xamarin.Forms.Layout.PaddingProperty, new Xamarin.Forms.Thickness (3d));
				// Each group object must expose a Key property. If it doesn't, the binding fails
				// without an exception and the header shows no text.
				__TextBinding0.Path = "Key";
				// A binding needs no service provider, so null is passed here.
				var __TextBinding0_I = ((Xamarin.Forms.Xaml.IMarkupExtension<BindingBase>)__TextBinding0).ProvideValue (null);
				group_TextLabel1.SetBinding (Xamarin.Forms.Label.TextProperty, __TextBinding0_I);
				__ValueProvider1.Key = "GroupHeaderLabelStyle";
				var __ValueProvider1_Xaml = __ValueProvider1;
				// The label comes first here because it is the target of the Style. Lookup then
				// moves out to the grid, the cell and the parents.
				var __ValueProvider1_Target = new Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider (new object[] {
					group_TextLabel1,
					group_BorderBox1,
					__Cell0
				}.Concat (parentValues).ToArray (), Xamarin.Forms.VisualElement.StyleProperty, __nameScope);
				var __ValueProvider1_Services = new Xamarin.Forms.Xaml.Internals.XamlServiceProvider ();
				__ValueProvider1_Services.Add (typeof(Xamarin.Forms.Xaml.IProvideValueTarget), __ValueProvider1_Target);
				__ValueProvider1_Services.Add (typeof(Xamarin.Forms.Xaml.IReferenceProvider), __ValueProvider1_Target);
				var ns1 = new Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver ();
				ns1.Add ("", "http://xamarin.com/schemas/2014/forms");
				ns1.Add ("x", "http://schemas.microsoft.com/winfx/2009/xaml");
				ns1.Add ("controls", "clr-namespace:ObraLix.Controls;assembly=ObraLix");
				ns1.Add ("behaviors", "clr-namespace:ObraLix.Behaviors;assembly=ObraLix");
				ns1.Add ("iconize", "clr-namespace:Plugin.Iconize;assembly=Plugin.Iconize");
				ns1.Add ("i18n", "clr-namespace:ObraLix.Helpers;assembly=ObraLix");
				ns1.Add ("modelDevices", "clr-namespace:ObraLix.Models.Devices");
				ns1.Add ("resources", "clr-namespace:ObraLix.Resources");
				ns1.Add ("templates", "clr-namespace:ObraLix.Pages.Templates");
				ns1.Add ("t", "clr-namespace:SlideOverKit;assembly=SlideOverKit");
				__ValueProvider1_Services.Add (typeof(Xamarin.Forms.Xaml.IXamlTypeResolver), new Xamarin.Forms.Xaml.Internals.XamlTypeResolver ((System.Xml.IXmlNamespaceResolver)ns1, typeof(cx).GetTypeInfo ().Assembly));
				__ValueProvider1_Services.Add (typeof(Xamarin.Forms.Xaml.IXmlLineInfoProvider), new Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider (new Xamarin.Forms.Xaml.XmlLineInfo (182, 65)));
				object __ValueProvider1_Xaml_I;
				__ValueProvider1_Xaml_I = ((Xamarin.Forms.Xaml.IMarkupExtension)__ValueProvider1_Xaml).ProvideValue (__ValueProvider1_Services);
				// The resource must be a Style, or this cast throws InvalidCastException.
				group_TextLabel1.Style = (Style)__ValueProvider1_Xaml_I;
				// The label is added to the grid before the grid becomes the cell's view, so the
				// cell receives the finished tree.
				group_BorderBox1.Children.Add (group_TextLabel1);
				__Cell0.View = group_BorderBox1;
				return __Cell0;
			}
		}

		/// <summary>
		/// Wraps the healthy-device row view in a ViewCell. HealthyDeviceTemplate must be a View,
		/// since it is assigned to ViewCell.View.
		/// </summary>
		class cy
		{
			public object[] parentValues;
			public HomePage root;

			internal object LoadDataTemplate ()
			{
				var __Cell0 = new Pages.Templates.HealthyDeviceTemplate ();
				var __Cell1 = new Xamarin.Forms.ViewCell ();
				// A fresh scope for each row keeps names declared inside the row template separate
				// between rows.
				Xamarin.Forms.Internals.NameScope.SetNameScope (__Cell1, new Xamarin.Forms.Internals.NameScope ());
				__Cell1.View = __Cell0;
				return __Cell1;
			}
		}

		/// <summary>
		/// Same header as cx. The two differ only in the markup position used for error reports.
		/// </summary>
		class cz
		{
			public object[] parentValues;
			public HomePage root;

			internal object LoadDataTemplate ()
			{
				var __ValueProvider0 = new Xamarin.Forms.Xaml.StaticResourceExtension ();
				var __TextBinding0 = new Xamarin.Forms.Xaml.BindingExtension ();
				var __ValueProvider1 = new Xamarin.Forms.Xaml.StaticResourceExtension ();
				var group_TextLabel1 = new Xamarin.Forms.Label ();
				var group_BorderBox1 = new Xamarin.Forms.Grid ();
				var __Cell0 = new Xamarin.Forms.ViewCell ();
				var __nameScope = new Xamarin.Forms.Internals.NameScope ();
				Xamarin.Forms.Internals.NameScope.SetNameScope (__Cell0, __nameScope);
				__ValueProvider0.Key = "LightGrayColor";
				var __ValueProvider0_Xaml = __ValueProvider0;
				var __ValueProvider0_Target = new Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider (new object[] {
					group_BorderBox1,
					__Cell0
				}.Concat (parentValues).ToArray (), Xamarin.Forms.VisualElement.BackgroundColorProperty, __nameScope);
				var __ValueProvider0_Services = new Xamarin.Forms.Xaml.Internals.XamlServiceProvider ();
				__ValueProvider0_Services.Add (typeof(Xamarin.Forms.Xaml.IProvideValueTarget), __ValueProvider0_Target);
				__ValueProvider0_Services.Add (typeof(Xamarin.Forms.Xaml.IReferenceProvider), __ValueProvider0_Target);
				var ns0 = new Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver ();
				ns0.Add ("", "http://xamarin.com/schemas/2014/forms");
				ns0.Add ("x", "http://schemas.microsoft.com/winfx/2009/xaml");
				ns0.Add ("controls", "clr-namespace:ObraLix.Controls;assembly=ObraLix");
				ns0.Add ("behaviors", "clr-namespace:ObraLix.Behaviors;assembly=ObraLix");
				ns0.Add ("iconize", "clr-namespace:Plugin.Iconize;assembly=Plugin.Iconize");
				ns0.Add ("i18n", "clr-namespace:ObraLix.Helpers;assembly=ObraLix");
				ns0.Add ("modelDevices", "clr-namespace:ObraLix.Models.Devices");
				ns0.Add ("resources", "clr-namespace:ObraLix.Resources");
				ns0.Add ("templates", "clr-namespace:ObraLix.Pages.Templates");
				ns0.Add ("t", "clr-namespace:SlideOverKit;assembly=SlideOverKit");
				__ValueProvider0_Services.Add (typeof(Xamarin.Forms.Xaml.IXamlTypeResolver), new Xamarin.Forms.Xaml.Internals.XamlTypeResolver ((System.Xml.IXmlNamespaceResolver)ns0, typeof(cz).GetTypeInfo ().Assembly));
				__ValueProvider0_Services.Add (typeof(Xamarin.Forms.Xaml.IXmlLineInfoProvider), new Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider (new Xamarin.Forms.Xaml.XmlLineInfo (217, 39)));
				object __ValueProvider0_Xaml_I;
				__ValueProvider0_Xaml_I = ((Xamarin.Forms.Xaml.IMarkupExtension)__ValueProvider0_Xaml).ProvideValue (__ValueProvider0_Services);
				group_BorderBox1.BackgroundColor = (Xamarin.Forms.Color)__ValueProvider0_Xaml_I;
				group_BorderBox1.SetValue (Xamarin.Forms.Layout.PaddingProperty, new Xamarin.Forms.Thickness (3d));
				__TextBinding0.Path = "Key";
				var __TextBinding0_I = ((Xamarin.Forms.Xaml.IMarkupExtension<BindingBase>)__TextBinding0).ProvideValue (null);
				group_TextLabel1.SetBinding (Xamarin.Forms.Label.TextProperty, __TextBinding0_I);
				__ValueProvider1.Key = "GroupHeaderLabelStyle";
				var __ValueProvider1_Xaml = __ValueProvider1;
				var __ValueProvider1_Target = new Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider (new object[] {
					group_TextLabel1,
					group_BorderBox1,
					__Cell0
				}.Concat (parentValues).ToArray (), Xamarin.Forms.VisualElement.StyleProperty, __nameScope);
				var __ValueProvider1_Services = new Xamarin.Forms.Xaml.Internals.XamlServiceProvider ();
				__ValueProvider1_Services.Add (typeof(Xamarin.Forms.Xaml.IProvideValueTarget), __ValueProvider1_Target);
				__ValueProvider1_Services.Add (typeof(Xamarin.Forms.Xaml.IReferenceProvider), __ValueProvider1_Target);
				var ns1 = new Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver ();
				ns1.Add ("", "http://xamarin.com/schemas/2014/forms");
				ns1.Add ("x", "http://schemas.microsoft.com/winfx/2009/xaml");
				ns1.Add ("controls", "clr-namespace:ObraLix.Controls;assembly=ObraLix");
				ns1.Add ("behaviors", "clr-namespace:ObraLix.Behaviors;assembly=ObraLix");
				ns1.Add ("iconize", "clr-namespace:Plugin.Iconize;assembly=Plugin.Iconize");
				ns1.Add ("i18n", "clr-namespace:ObraLix.Helpers;assembly=ObraLix");
				ns1.Add ("modelDevices", "clr-namespace:ObraLix.Models.Devices");
				ns1.Add ("resources", "clr-namespace:ObraLix.Resources");
				ns1.Add ("templates", "clr-namespace:ObraLix.Pages.Templates");
				ns1.Add ("t", "clr-namespace:SlideOverKit;assembly=SlideOverKit");
				__ValueProvider1_Services.Add (typeof(Xamarin.Forms.Xaml.IXamlTypeResolver), new Xamarin.Forms.Xaml.Internals.XamlTypeResolver ((System.Xml.IXmlNamespaceResolver)ns1, typeof(cz).GetTypeInfo ().Assembly));
				__ValueProvider1_Services.Add (typeof(Xamarin.Forms.Xaml.IXmlLineInfoProvider), new Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider (new Xamarin.Forms.Xaml.XmlLineInfo (218, 65)));
				object __ValueProvider1_Xaml_I;
				__ValueProvider1_Xaml_I = ((Xamarin.Forms.Xaml.IMarkupExtension)__ValueProvider1_Xaml).ProvideValue (__ValueProvider1_Services);
				group_TextLabel1.Style = (Style)__ValueProvider1_Xaml_I;
				group_BorderBox1.Children.Add (group_TextLabel1);
				__Cell0.View = group_BorderBox1;
				return __Cell0;
			}
		}

		/// <summary>
		/// Wraps the unhealthy-device row view in a ViewCell, following the same rules as cy.
		/// </summary>
		class da
		{
			public object[] parentValues;
			public HomePage root;

			internal object LoadDataTemplate ()
			{
				var __Cell0 = new Pages.Templates.NotHealthyDeviceTemplate ();
				var __Cell1 = new Xamarin.Forms.ViewCell ();
				Xamarin.Forms.Internals.NameScope.SetNameScope (__Cell1, new Xamarin.Forms.Internals.NameScope ());
				__Cell1.View = __Cell0;
				return __Cell1;
			}
		}
	}
}
