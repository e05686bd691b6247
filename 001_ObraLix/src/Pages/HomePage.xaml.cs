using SlideOverKit;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ObraLix.Views;
using System.ComponentModel;
using System.Threading.Tasks;
using ObraLix.Enums;

namespace ObraLix.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage : MenuContainerPage
    {
        SortDevicesView _sortPopup = new SortDevicesView();

        public HomePage()
        {
            InitializeComponent();

            SlideMenu = _sortPopup;

            this.PropertyChanged += HomePage_PropertyChanged;
        }

        private void HomePage_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The sort panel isn't a child of this page, so it doesn't inherit the page's data.
            // The context is copied on each change to keep both bound to one object.
            if (e.PropertyName == "BindingContext")
            {
                _sortPopup.BindingContext = BindingContext;
            }
        }

        private void SortButton_Clicked(object sender, EventArgs e)
        {
            // A second tap closes the open panel instead of reopening it.
            if (SlideMenu.IsShown)
            {
                HideMenu();
                return;
            }
            _sortPopup.HorizontalOptions = LayoutOptions.Center;

            ShowMenu();
        }

        private async void SearchtButton_Clicked(object sender, EventArgs e)
        {
            var task = Task.FromResult(1);

            await task;
        }
    }
}
