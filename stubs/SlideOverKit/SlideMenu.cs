// Stand-in for SlideOverKit (a page that slides a menu view over its content).
// Only what ObraLix uses: the container page, the slide menu view and its layout settings.
using System.ComponentModel;
using Xamarin.Forms;

namespace SlideOverKit
{
    /// <summary>
    /// The side or edge the menu slides in from.
    /// </summary>
    public enum MenuOrientation
    {
        LeftToRight,
        RightToLeft,
        TopToBottom,
        BottomToTop
    }

    /// <summary>
    /// A view that a MenuContainerPage slides over its content.
    /// </summary>
    public class SlideMenuView : ContentView
    {
        bool _isShown;

        public SlideMenuView()
        {
            IsVisible = false;
        }

        /// <summary>
        /// True while the menu is over the page. Setting it shows or hides the menu.
        /// </summary>
        public bool IsShown
        {
            get => _isShown;
            set
            {
                if (_isShown == value)
                    return;
                _isShown = value;
                IsVisible = value;
                OnPropertyChanged();
            }
        }

        public bool IsFullScreen { get; set; }

        public MenuOrientation MenuOrientations { get; set; } = MenuOrientation.LeftToRight;

        /// <summary>
        /// Colour of the shade laid over the page while the menu is shown.
        /// </summary>
        public Color BackgroundViewColor { get; set; } = Color.Transparent;
    }

    /// <summary>
    /// A content page holding one slide menu. While shown, the menu is one of the page's
    /// logical children (after the content), so whoever walks the page finds it.
    /// </summary>
    public class MenuContainerPage : ContentPage
    {
        SlideMenuView _slideMenu;

        public SlideMenuView SlideMenu
        {
            get => _slideMenu;
            set
            {
                if (_slideMenu == value)
                    return;
                if (_slideMenu != null)
                {
                    _slideMenu.PropertyChanged -= SlideMenu_PropertyChanged;
                    InternalChildren.Remove(_slideMenu);
                }
                _slideMenu = value;
                if (_slideMenu != null)
                {
                    _slideMenu.PropertyChanged += SlideMenu_PropertyChanged;
                    UpdateMenuChild();
                }
                OnPropertyChanged();
            }
        }

        public void ShowMenu()
        {
            if (_slideMenu != null)
                _slideMenu.IsShown = true;
        }

        public void HideMenu()
        {
            if (_slideMenu != null)
                _slideMenu.IsShown = false;
        }

        void SlideMenu_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(SlideMenuView.IsShown))
                UpdateMenuChild();
        }

        void UpdateMenuChild()
        {
            var isChild = InternalChildren.Contains(_slideMenu);
            if (_slideMenu.IsShown && !isChild)
                InternalChildren.Add(_slideMenu);
            else if (!_slideMenu.IsShown && isChild)
                InternalChildren.Remove(_slideMenu);
        }
    }
}
