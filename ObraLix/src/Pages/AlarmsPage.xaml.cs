/*
 * Alarms page with a slide-over filter menu that opens and closes from a toolbar icon and closes
 * when a "CloseFilterAlarms" message arrives. The menu follows the page's binding context, and a
 * flag tracks whether it should be open.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SlideOverKit;
using System.ComponentModel;
using ObraLix.Views;
using ObraLix.ViewModels;

namespace ObraLix.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlarmsPage : MenuContainerPage
    {
        bool showingMenu;

        public AlarmsPage()
        {
            InitializeComponent();

            SlideMenu = new FilterAlarmsView();

            PropertyChanged += AlarmsPage_PropertyChanged;

            MessagingCenter.Subscribe<FilterAlarmType>(this, "CloseFilterAlarms", OnCloseFilterAlarms);
        }

        private void AlarmsPage_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "BindingContext")
            {
                SlideMenu.BindingContext = BindingContext;
            }
        }

        void IconToolbarItem_Clicked(System.Object sender, System.EventArgs e)
        {
            ChangeVisibilityFilterMenu();
        }

        void OnCloseFilterAlarms(FilterAlarmType typeSelected)
        {
            // Setting the flag first makes the toggle below take its hide branch, so the message
            // only ever closes the menu.
            showingMenu = true;
            ChangeVisibilityFilterMenu();
        }

        void ChangeVisibilityFilterMenu()
        {
            if (SlideMenu == null)
                return;

            if (!showingMenu)
            {
                ShowMenu();
                showingMenu = true;
            }
            else
            {
                // HideMenu runs only when the menu is actually shown, but the flag is cleared
                // either way.
                if (SlideMenu.IsShown)
                    HideMenu();

                showingMenu = false;
            }
        }
    }
}
