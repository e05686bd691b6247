using System;
using ObraLix.Enums;
using ObraLix.ViewModels;
using SlideOverKit;
using Xamarin.Forms.Xaml;

namespace ObraLix.Views
{
    /// <summary>
    /// Home's sort panel. Its BindingContext is the HomeViewModel, copied in by HomePage.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SortDevicesView : SlideMenuView
    {
        public SortDevicesView()
        {
            InitializeComponent();
        }

        private void SortByNameButton_Clicked(object sender, EventArgs e) => Sort(SortType.Name);

        private void SortByStatusButton_Clicked(object sender, EventArgs e) => Sort(SortType.Status);

        /// <summary>
        /// Sets the order of Home's device lists and closes the panel.
        /// </summary>
        private void Sort(SortType sortType)
        {
            if (BindingContext is HomeViewModel vm)
            {
                vm.SortType = sortType;
            }
            IsShown = false;
        }
    }
}
