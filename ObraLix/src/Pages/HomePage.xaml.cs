/*
 * Builds the home page's device dashboard in code. The page has a toolbar with sort and refresh
 * buttons, three status toggle buttons, a banner of counts for the selected status, and two
 * grouped device lists. Everything binds by property path to the HomeViewModel set as
 * BindingContext. InitializeComponent assembles the tree through small factory methods that read
 * colors, styles and converters from application resources and text from TranslateExtension, so
 * those keys must exist before a HomePage is constructed. The sort panel serves as the slide menu,
 * and the page copies its BindingContext into it on every change. List rows and group headers come
 * from nested loader classes, which the template delegates call whenever a list needs a new cell.
 */
using ObraLix.Behaviors;
using ObraLix.Controls;
using ObraLix.Helpers;
using ObraLix.Models.Devices;
using ObraLix.ViewModels;
using ObraLix.Views;
using Plugin.Iconize;
using SlideOverKit;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Xml;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObraLix.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage : MenuContainerPage
    {
        /// <summary>
        /// Created with the page and handed to SlideMenu in the constructor. It gets no context of
        /// its own: HomePage_PropertyChanged copies the page's BindingContext into it.
        /// </summary>
        SortDevicesView _sortPopup = new SortDevicesView();

        /// <summary>
        /// These four fields are assigned in InitializeComponent. Only the error button is kept as
        /// a field; the healthy and warning buttons stay local to that method.
        /// </summary>
        IconToolbarItem SortButton;
        StateToggleButton devicesErrorButton;
        ListView HealthyDevicesList;
        ListView NotHealthyDevicesList;

        /// <summary>
        /// Cast with as, so this is null when BindingContext is not a HomeViewModel.
        /// SortButton_Clicked reads it without a check, so a HomeViewModel must be set before the
        /// sort button is clicked.
        /// </summary>
        HomeViewModel vm => BindingContext as HomeViewModel;

        #region --Constructors--
        /// <summary>
        /// The order matters. The controls must exist before SlideMenu is set, and the handler is
        /// subscribed last so that a later BindingContext assignment also reaches the sort panel.
        /// </summary>
        public HomePage()
        {
            InitializeComponent();

            SlideMenu = _sortPopup;

            this.PropertyChanged += HomePage_PropertyChanged;
        }
        #endregion

        #region --Layout--

        /// <summary>
        /// Bindings here are string paths resolved against the HomeViewModel, so renaming a
        /// view-model property is not caught at compile time. homeGrid is hidden while IsBusy is
        /// true. The three state buttons each get their own Checked value as CommandParameter, so
        /// their command receives the button's current state. Both device lists share row 1 and
        /// rely on their visibility bindings. The whole grid is wrapped in a StateControl as its
        /// normal-state content.
        /// </summary>
        private void InitializeComponent()
        {
            Title = Translate("Home");
            BackgroundColor = Resource<Color>("LightGrayColor");

            SortButton = new IconToolbarItem
            {
                Icon = "fas-sort",
                IconColor = Resource<Color>("AlmostWhiteColor")
            };
            SortButton.Clicked += SortButton_Clicked;
            ToolbarItems.Add(SortButton);

            var refreshButton = new IconToolbarItem
            {
                Icon = "fas-sync",
                IconColor = Resource<Color>("AlmostWhiteColor")
            };
            refreshButton.SetBinding(MenuItem.CommandProperty, "RefreshCommand");
            ToolbarItems.Add(refreshButton);

            var homeGrid = new Grid
            {
                AutomationId = "home",
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star }
                }
            };
            homeGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBusy", converter: Resource<IValueConverter>("BooleanInverterConverter")));

            var header = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Padding = new Thickness(5d),
                Spacing = -2d
            };

            var buttonsGrid = new Grid
            {
                ColumnSpacing = 5d,
                ColumnDefinitions = { new ColumnDefinition(), new ColumnDefinition(), new ColumnDefinition() },
                RowDefinitions = { new RowDefinition { Height = GridLength.Auto } }
            };

            devicesErrorButton = CreateStateButton(2, "DevicesErrorColor", "Error", "DevicesError", "DevicesErrorButtonCommand", "CheckedDevicesError");
            var healthyButton = CreateStateButton(0, "DevicesOkColor", "Healthy", "DevicesOk", "DevicesHealthyButtonCommand", "CheckedDevicesOnline");
            var warningButton = CreateStateButton(1, "DevicesWarningColor", "Warning", "DevicesWarning", "DevicesWarningButtonCommand", "CheckedDevicesWarning");

            foreach (var button in new[] { healthyButton, warningButton, devicesErrorButton })
            {
                button.SetBinding(StateToggleButton.CommandParameterProperty, new Binding("Checked", source: button));
                buttonsGrid.Children.Add(button);
            }
            header.Children.Add(buttonsGrid);

            var bannerGrid = new Grid
            {
                ColumnSpacing = 5d,
                Padding = new Thickness(0d, 8d, 0d, 5d),
                ColumnDefinitions = { new ColumnDefinition(), new ColumnDefinition(), new ColumnDefinition(), new ColumnDefinition() },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            bannerGrid.SetBinding(VisualElement.BackgroundColorProperty, new Binding("StatusDeviceSelected", converter: Resource<IValueConverter>("DeviceStatusToColorConverter")));

            var onlineIcon = new IconLabel
            {
                TextColor = Resource<Color>("AlmostWhiteColor"),
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(IconLabel)),
                HorizontalOptions = LayoutOptions.Center
            };
            onlineIcon.SetBinding(Label.TextProperty, new Binding("StatusDeviceSelected", converter: Resource<IValueConverter>("StatusDeviceToOnlineFontConverter")));
            bannerGrid.Children.Add(onlineIcon, 0, 0);
            bannerGrid.Children.Add(CreateStatusLabel("StatusDeviceToOnlineStringConverter"), 0, 1);
            bannerGrid.Children.Add(CreateCountLabel("CountOnlineOfflineSelected"), 0, 2);

            bannerGrid.Children.Add(CreateBannerIcon("fas-wifi"), 1, 0);
            bannerGrid.Children.Add(CreateStatusLabel("StatusDeviceToConnectionStringConverter"), 1, 1);
            bannerGrid.Children.Add(CreateCountLabel("HeaderDeviceSelected.CountConnection"), 1, 2);

            bannerGrid.Children.Add(CreateBannerIcon("fas-shopping-cart"), 2, 0);
            bannerGrid.Children.Add(CreateStatusLabel("StatusDeviceToStockStringConverter"), 2, 1);
            bannerGrid.Children.Add(CreateCountLabel("HeaderDeviceSelected.CountStock"), 2, 2);

            bannerGrid.Children.Add(CreateBannerIcon("fas-bell"), 3, 0);
            var alarmsLabel = CreateStatusLabel("StatusDeviceToAlarmsStringConverter");
            alarmsLabel.HorizontalTextAlignment = TextAlignment.Center;
            bannerGrid.Children.Add(alarmsLabel, 3, 1);
            var alarmsCountLabel = new Label { Style = Resource<Style>("LargeBannerLabelStyle") };
            alarmsCountLabel.SetBinding(Label.TextProperty, "HeaderDeviceSelected.SumAlarms");
            bannerGrid.Children.Add(alarmsCountLabel, 3, 2);

            header.Children.Add(bannerGrid);
            homeGrid.Children.Add(header);

            HealthyDevicesList = CreateDevicesList("HealthyDevices", "IsHealthyLoading", StatusDevice.Healthy, LoadHealthyGroupHeader, LoadHealthyDevice);
            homeGrid.Children.Add(HealthyDevicesList);

            NotHealthyDevicesList = CreateDevicesList("NotHealthyDevices", "IsNotHealthyLoading", StatusDevice.Warning, LoadNotHealthyGroupHeader, LoadNotHealthyDevice);
            homeGrid.Children.Add(NotHealthyDevicesList);

            var stateControl = new StateControl();
            stateControl.SetValue(StateControl.NormalStateContentProperty, homeGrid);
            Content = stateControl;
        }

        /// <summary>
        /// Each state button is placed in row 0 at the given column. For example, the error button
        /// passes 2 and lands in the third column. Text, Command and Checked are bound to the three
        /// paths given by the caller. Width comes from OnIdiom: 110 on phones, 150 on tablets and
        /// desktops.
        /// </summary>
        private static StateToggleButton CreateStateButton(int column, string colorKey, string titleKey, string textPath, string commandPath, string checkedPath)
        {
            var button = new StateToggleButton
            {
                Color = Resource<Color>(colorKey),
                Title = Translate(titleKey),
                WidthRequest = new OnIdiom<double> { Phone = 110d, Tablet = 150d, Desktop = 150d }
            };
            Grid.SetColumn(button, column);
            Grid.SetRow(button, 0);
            button.SetBinding(StateToggleButton.TextProperty, textPath);
            button.SetBinding(StateToggleButton.CommandProperty, commandPath);
            button.SetBinding(StateToggleButton.CheckedProperty, checkedPath);
            button.SetValue(StateToggleButton.AnimateProperty, true);
            return button;
        }

        /// <summary>
        /// Text is an icon key such as "fas-wifi" that the IconLabel renders as a glyph. Each
        /// banner column uses one of these in row 0.
        /// </summary>
        private static IconLabel CreateBannerIcon(string icon)
        {
            return new IconLabel
            {
                Text = icon,
                TextColor = Resource<Color>("AlmostWhiteColor"),
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(IconLabel)),
                HorizontalTextAlignment = TextAlignment.Center
            };
        }

        /// <summary>
        /// Every status label binds to the same StatusDeviceSelected value. Only the converter key
        /// differs, and it decides which text the column shows.
        /// </summary>
        private static Label CreateStatusLabel(string converterKey)
        {
            var label = new Label { Style = Resource<Style>("BannerLabelStyle") };
            label.SetBinding(Label.TextProperty, new Binding("StatusDeviceSelected", converter: Resource<IValueConverter>(converterKey)));
            return label;
        }

        /// <summary>
        /// Shows "count/total": a bound count, a fixed slash, then TotalDevices. For example, a
        /// CountStock of 3 with TotalDevices of 10 reads "3/10". Both spans resolve their paths
        /// against the label's binding context.
        /// </summary>
        private static Label CreateCountLabel(string countPath)
        {
            var formattedText = new FormattedString();
            var countSpan = new Span();
            countSpan.SetBinding(Span.TextProperty, countPath);
            formattedText.Spans.Add(countSpan);
            formattedText.Spans.Add(new Span { Text = "/" });
            var totalSpan = new Span();
            totalSpan.SetBinding(Span.TextProperty, "TotalDevices");
            formattedText.Spans.Add(totalSpan);

            return new Label
            {
                Style = Resource<Style>("LargeBannerLabelStyle"),
                FormattedText = formattedText
            };
        }

        /// <summary>
        /// Grouping shows each group's Key in its header. The two Func delegates are handed to
        /// DataTemplate, which calls them to build a new header or row cell. With RecycleElement,
        /// cells are reused for other items, so row content must come from bindings and not be set
        /// once at creation.
        /// </summary>
        private static ListView CreateDevicesList(string itemsPath, string loadingPath, StatusDevice visibleStatus, Func<object> loadGroupHeader, Func<object> loadItem)
        {
            var list = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                BackgroundColor = Resource<Color>("AlmostWhiteColor"),
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.Default,
                SeparatorColor = Resource<Color>("LightGrayColor"),
                IsPullToRefreshEnabled = false,
                IsGroupingEnabled = true,
                GroupDisplayBinding = new Binding("Key"),
                GroupHeaderTemplate = new DataTemplate(loadGroupHeader),
                ItemTemplate = new DataTemplate(loadItem)
            };
            // Both lists sit in row 1 below the header. Which one shows depends on the visibility
            // binding below.
            Grid.SetRow(list, 1);
            // OneWay: the list reads the collection from the view model and never writes it back.
            list.SetBinding(ListView.ItemsSourceProperty, new Binding(itemsPath, BindingMode.OneWay));
            // The attached ItemTappedCommand property binds tapped items to ShowDetailCommand.
            list.SetBinding(ItemTappedCommandListView.ItemTappedCommandProperty, "ShowDetailCommand");
            list.SetBinding(ListView.RefreshCommandProperty, "RefreshCommand");
            list.SetBinding(ListView.IsRefreshingProperty, loadingPath);
            // The converter receives StatusDeviceSelected plus this list's own status, Healthy or
            // Warning, as its parameter. That pair decides whether the list is visible.
            list.SetBinding(VisualElement.IsVisibleProperty, new Binding("StatusDeviceSelected", converter: Resource<IValueConverter>("StatusDeviceToVisibilityConverter"), converterParameter: visibleStatus));
            return list;
        }

        /// <summary>
        /// Looks up only the application-level dictionary, not page resources. A missing key throws
        /// KeyNotFoundException, and a value of another type makes the cast fail.
        /// </summary>
        private static T Resource<T>(string key)
        {
            return (T)Application.Current.Resources[key];
        }

        /// <summary>
        /// Calls ProvideValue with no service provider, so it works only as long as
        /// TranslateExtension needs nothing but Text to produce its string.
        /// </summary>
        private static string Translate(string text)
        {
            return (string)((IMarkupExtension)new TranslateExtension { Text = text }).ProvideValue(null);
        }
        #endregion

        #region --Events--

        /// <summary>
        /// Only the BindingContext property is forwarded, so the sort panel binds to the same view
        /// model as the page; other property changes are ignored.
        /// </summary>
        private void HomePage_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "BindingContext")
            {
                _sortPopup.BindingContext = BindingContext;
            }
        }

        /// <summary>
        /// Toggles the sort between Name and Status, shows the icon for the new order and opens
        /// the sort panel. Any other SortType value is left unchanged.
        /// </summary>
        private void SortButton_Clicked(object sender, EventArgs e)
        {
            // When the panel is already open, a click only closes it and leaves the sort type and
            // icon as they were.
            if (SlideMenu.IsShown)
            {
                HideMenu();
                return;
            }
            if (vm.SortType == Enums.SortType.Name)
            {
                vm.SortType = Enums.SortType.Status;
                SortButton.Icon = "fas-sort-numeric-up";
            }
            else if (vm.SortType == Enums.SortType.Status)
            {
                vm.SortType = Enums.SortType.Name;
                SortButton.Icon = "fas-sort-alpha-up";
            }
            // The panel is centered each time before it opens.
            _sortPopup.HorizontalOptions = LayoutOptions.Center;

            ShowMenu();
        }

        private async void SearchtButton_Clicked(object sender, EventArgs e)
        {
            var task = Task.FromResult(1);

            await task;
        }
        #endregion

        #region --Templates--

        /// <summary>
        /// Each call makes a fresh loader with the page as root and as its only parent value, so
        /// resource lookups in the built cell can reach the page. The three methods below follow
        /// the same pattern for the other templates.
        /// </summary>
        object LoadHealthyGroupHeader() => new HealthyGroupHeaderLoader { root = this, parentValues = new object[] { this } }.LoadDataTemplate();

        object LoadHealthyDevice() => new HealthyDeviceCellLoader { root = this, parentValues = new object[] { this } }.LoadDataTemplate();

        object LoadNotHealthyGroupHeader() => new NotHealthyGroupHeaderLoader { root = this, parentValues = new object[] { this } }.LoadDataTemplate();

        object LoadNotHealthyDevice() => new NotHealthyDeviceCellLoader { root = this, parentValues = new object[] { this } }.LoadDataTemplate();
        #endregion

		void __InitComponentRuntime ()
		{
			Extensions.LoadFromXaml (this, typeof(HomePage));
			SortButton = this.FindByName<Plugin.Iconize.IconToolbarItem> ("SortButton");
			devicesErrorButton = this.FindByName<Controls.StateToggleButton> ("devicesErrorButton");
			HealthyDevicesList = this.FindByName<ListView> ("HealthyDevicesList");
			NotHealthyDevicesList = this.FindByName<ListView> ("NotHealthyDevicesList");
		}

		/// <summary>
		/// Builds the group header cell for a grouped list: a grid with a light gray background
		/// holding one label. NotHealthyGroupHeaderLoader builds the same header, so a change to one
		/// usually belongs in both.
		/// </summary>
		class HealthyGroupHeaderLoader
		{
			/// <summary>
			/// Appended after the cell's own elements to form the chain of parent objects that the
			/// static resource lookup searches, element by element, outward.
			/// </summary>
			public object[] parentValues;
			public HomePage root;

			/// <summary>
			/// Builds a ViewCell whose view is a grid with 3-unit padding holding one label. The
			/// label binds to the group's Key and uses GroupHeaderLabelStyle.
			/// </summary>
			internal object LoadDataTemplate ()
			{
				var __ValueProvider0 = new Xamarin.Forms.Xaml.StaticResourceExtension ();
				var __TextBinding0 = new Xamarin.Forms.Xaml.BindingExtension ();
				var __ValueProvider1 = new Xamarin.Forms.Xaml.StaticResourceExtension ();
				var group_TextLabel1 = new Xamarin.Forms.Label ();
				var group_BorderBox1 = new Xamarin.Forms.Grid ();
				var __Cell0 = new Xamarin.Forms.ViewCell ();
				var __nameScope = new Xamarin.Forms.Internals.NameScope ();
				// Each cell gets its own name scope, so element names in one cell cannot clash
				// with another cell's.
				Xamarin.Forms.Internals.NameScope.SetNameScope (__Cell0, __nameScope);
				__ValueProvider0.Key = "LightGrayColor";
				// The lookup chain for the background color starts at the grid, then the cell,
				// then parentValues. A key not found on any of them falls back to application
				// resources.
				var __ValueProvider0_Target = new Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider (new object[] {
					group_BorderBox1,
					__Cell0
				}.Concat (parentValues).ToArray (), Xamarin.Forms.VisualElement.BackgroundColorProperty, __nameScope);
				var __ValueProvider0_Services = new Xamarin.Forms.Xaml.Internals.XamlServiceProvider ();
				__ValueProvider0_Services.Add (typeof(Xamarin.Forms.Xaml.IProvideValueTarget), __ValueProvider0_Target);
				__ValueProvider0_Services.Add (typeof(Xamarin.Forms.Xaml.IReferenceProvider), __ValueProvider0_Target);
				// Maps the markup's namespace prefixes so that type names in the markup can be
				// resolved against this assembly.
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
				__ValueProvider0_Services.Add (typeof(Xamarin.Forms.Xaml.IXamlTypeResolver), new Xamarin.Forms.Xaml.Internals.XamlTypeResolver (ns0, typeof(HealthyGroupHeaderLoader).GetTypeInfo ().Assembly));
				__ValueProvider0_Services.Add (typeof(Xamarin.Forms.Xaml.IXmlLineInfoProvider), new Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider (new Xamarin.Forms.Xaml.XmlLineInfo (181, 39)));
				object __ValueProvider0_Xaml_I;
				// Resolves "LightGrayColor". An unknown key fails here, and the error carries the
				// markup position from the line-info provider.
				__ValueProvider0_Xaml_I = ((Xamarin.Forms.Xaml.IMarkupExtension)__ValueProvider0).ProvideValue (__ValueProvider0_Services);
				// The resource must be a Color; any other type fails this cast.
				group_BorderBox1.BackgroundColor = (Xamarin.Forms.Color)__ValueProvider0_Xaml_I;
				group_BorderBox1.SetValue (Xamarin.Forms.Layout.PaddingProperty, new Xamarin.Forms.Thickness (3d));
				// The label binds to Key, the same value the list's GroupDisplayBinding uses for
				// each group.
				__TextBinding0.Path = "Key";
				var __TextBinding0_I = ((Xamarin.Forms.Xaml.IMarkupExtension<BindingBase>)__TextBinding0).ProvideValue (null);
				group_TextLabel1.SetBinding (Xamarin.Forms.Label.TextProperty, __TextBinding0_I);
				__ValueProvider1.Key = "GroupHeaderLabelStyle";
				// The label's chain starts one level lower, at the label itself, then follows the
				// grid and cell.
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
				__ValueProvider1_Services.Add (typeof(Xamarin.Forms.Xaml.IXamlTypeResolver), new Xamarin.Forms.Xaml.Internals.XamlTypeResolver (ns1, typeof(HealthyGroupHeaderLoader).GetTypeInfo ().Assembly));
				__ValueProvider1_Services.Add (typeof(Xamarin.Forms.Xaml.IXmlLineInfoProvider), new Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider (new Xamarin.Forms.Xaml.XmlLineInfo (182, 65)));
				object __ValueProvider1_Xaml_I;
				__ValueProvider1_Xaml_I = ((Xamarin.Forms.Xaml.IMarkupExtension)__ValueProvider1).ProvideValue (__ValueProvider1_Services);
				group_TextLabel1.Style = (Style)__ValueProvider1_Xaml_I;
				// The label is attached to the grid and the grid to the cell only after both
				// resource values are applied.
				group_BorderBox1.Children.Add (group_TextLabel1);
				__Cell0.View = group_BorderBox1;
				return __Cell0;
			}
		}

		/// <summary>
		/// Wraps a new HealthyDeviceTemplate in a ViewCell with its own name scope. One instance is
		/// built per cell the list creates; recycled cells then receive other items through their
		/// BindingContext.
		/// </summary>
		class HealthyDeviceCellLoader
		{
			public object[] parentValues;
			public HomePage root;

			internal object LoadDataTemplate ()
			{
				var __View0 = new Pages.Templates.HealthyDeviceTemplate ();
				var __Cell0 = new Xamarin.Forms.ViewCell ();
				Xamarin.Forms.Internals.NameScope.SetNameScope (__Cell0, new Xamarin.Forms.Internals.NameScope ());
				__Cell0.View = __View0;
				return __Cell0;
			}
		}

		/// <summary>
		/// Same header as HealthyGroupHeaderLoader. The two differ only in the markup position used
		/// for error reports.
		/// </summary>
		class NotHealthyGroupHeaderLoader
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
				// The lookup chain here matches the healthy header: grid, then cell, then the page
				// from parentValues.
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
				__ValueProvider0_Services.Add (typeof(Xamarin.Forms.Xaml.IXamlTypeResolver), new Xamarin.Forms.Xaml.Internals.XamlTypeResolver (ns0, typeof(NotHealthyGroupHeaderLoader).GetTypeInfo ().Assembly));
				__ValueProvider0_Services.Add (typeof(Xamarin.Forms.Xaml.IXmlLineInfoProvider), new Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider (new Xamarin.Forms.Xaml.XmlLineInfo (217, 39)));
				object __ValueProvider0_Xaml_I;
				__ValueProvider0_Xaml_I = ((Xamarin.Forms.Xaml.IMarkupExtension)__ValueProvider0).ProvideValue (__ValueProvider0_Services);
				group_BorderBox1.BackgroundColor = (Xamarin.Forms.Color)__ValueProvider0_Xaml_I;
				group_BorderBox1.SetValue (Xamarin.Forms.Layout.PaddingProperty, new Xamarin.Forms.Thickness (3d));
				__TextBinding0.Path = "Key";
				var __TextBinding0_I = ((Xamarin.Forms.Xaml.IMarkupExtension<BindingBase>)__TextBinding0).ProvideValue (null);
				group_TextLabel1.SetBinding (Xamarin.Forms.Label.TextProperty, __TextBinding0_I);
				// The label style key is the same as in the healthy header, so both lists' headers
				// change together when that style changes.
				__ValueProvider1.Key = "GroupHeaderLabelStyle";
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
				__ValueProvider1_Services.Add (typeof(Xamarin.Forms.Xaml.IXamlTypeResolver), new Xamarin.Forms.Xaml.Internals.XamlTypeResolver (ns1, typeof(NotHealthyGroupHeaderLoader).GetTypeInfo ().Assembly));
				__ValueProvider1_Services.Add (typeof(Xamarin.Forms.Xaml.IXmlLineInfoProvider), new Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider (new Xamarin.Forms.Xaml.XmlLineInfo (218, 65)));
				object __ValueProvider1_Xaml_I;
				__ValueProvider1_Xaml_I = ((Xamarin.Forms.Xaml.IMarkupExtension)__ValueProvider1).ProvideValue (__ValueProvider1_Services);
				group_TextLabel1.Style = (Style)__ValueProvider1_Xaml_I;
				group_BorderBox1.Children.Add (group_TextLabel1);
				__Cell0.View = group_BorderBox1;
				return __Cell0;
			}
		}

		/// <summary>
		/// Wraps the unhealthy-device row view in a ViewCell, following the same rules as
		/// HealthyDeviceCellLoader.
		/// </summary>
		class NotHealthyDeviceCellLoader
		{
			public object[] parentValues;
			public HomePage root;

			internal object LoadDataTemplate ()
			{
				// The only difference from the healthy row loader is the view type placed inside
				// the cell.
				var __View0 = new Pages.Templates.NotHealthyDeviceTemplate ();
				var __Cell0 = new Xamarin.Forms.ViewCell ();
				Xamarin.Forms.Internals.NameScope.SetNameScope (__Cell0, new Xamarin.Forms.Internals.NameScope ());
				__Cell0.View = __View0;
				return __Cell0;
			}
		}
    }
}
