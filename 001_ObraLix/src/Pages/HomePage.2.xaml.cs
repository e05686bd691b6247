using ObraLix.Behaviors;
using ObraLix.Controls;
using ObraLix.Helpers;
using ObraLix.Models.Devices;
using ObraLix.ViewModels;
using Plugin.Iconize;
using SlideOverKit;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObraLix.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class HomePage : MenuContainerPage
	{

		#region --Constructors--
		public HomePage()
		{
			InitializeComponent();
		}
        #endregion

        #region --Layout--

        /// <summary>
        /// Builds the page in code: a toolbar with sort and refresh, a header of three state
        /// buttons over a four-column banner, and two device lists, all wrapped in a StateControl.
        /// The grid is hidden while IsBusy is true.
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
                button.SetBinding(StateToggleButton.CommandParameterProperty, new Binding("Checked", source: devicesErrorButton));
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
        /// The column must be 0 to 2, matching the three-column buttons grid. Text, command and
        /// checked state all come from bindings on the page's binding context.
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

        private static Label CreateStatusLabel(string converterKey)
        {
            var label = new Label { Style = Resource<Style>("BannerLabelStyle") };
            label.SetBinding(Label.TextProperty, new Binding("StatusDeviceSelected", converter: Resource<IValueConverter>(converterKey)));
            return label;
        }

        /// <summary>
        /// Shows the bound count over TotalDevices. For example, 3 of 10 devices reads "3/10".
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
        /// Grouped list whose group headers bind to Key. Tapping an item runs ShowDetailCommand.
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
            // Both lists are placed in row 1. Which one shows is decided by the visibility binding
            // below.
            Grid.SetRow(list, 1);
            list.SetBinding(ListView.ItemsSourceProperty, new Binding(itemsPath, BindingMode.OneWay));
            list.SetBinding(ItemTappedCommandListView.ItemTappedCommandProperty, "ShowDetailCommand");
            list.SetBinding(ListView.RefreshCommandProperty, "RefreshCommand");
            // Pull-to-refresh is off, so this loading flag is the only thing that drives the
            // refresh spinner.
            list.SetBinding(ListView.IsRefreshingProperty, loadingPath);
            // visibleStatus is passed as the converter parameter. The two lists are created with
            // Healthy and Warning.
            list.SetBinding(VisualElement.IsVisibleProperty, new Binding("StatusDeviceSelected", converter: Resource<IValueConverter>("StatusDeviceToVisibilityConverter"), converterParameter: visibleStatus));
            return list;
        }

        private static T Resource<T>(string key)
        {
            // The ResourceDictionary indexer throws if the key is missing. The cast throws if the
            // stored value is not a T.
            return (T)Application.Current.Resources[key];
        }

        private static string Translate(string text)
        {
            // Called outside XAML, so no service provider is passed to ProvideValue.
            return (string)((IMarkupExtension)new TranslateExtension { Text = text }).ProvideValue(null);
        }
        #endregion

        #region --Events--

        /// <summary>
        /// Toggles the sort between Name and Status and shows the icon for the new order. Any other
        /// SortType value is left unchanged.
        /// </summary>
        private async void SortButton_Clicked(object sender, EventArgs e)
        {
            if (vm.SortType == Enums.SortType.Name)
            {
                vm.SortType = Enums.SortType.Status;
                SortButton.Icon = "fas-sort-numeric-up";
                return;
            }
            if (vm.SortType == Enums.SortType.Status)
            {
                vm.SortType = Enums.SortType.Name;
                SortButton.Icon = "fas-sort-alpha-up";
                return;
            }

        }
        #endregion
    }
}
