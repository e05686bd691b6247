/*
 * A reusable card view that exposes bindable properties and copies each new value into the named
 * child controls created by InitializeComponent. A new ItemsSource is handed to SetItems, and a
 * click on the show-more button goes to OnShowMoreButtonExecute. Both are empty virtual hooks that
 * subclasses override to build the card's content and react to the button.
 */
using System;
using System.Collections;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObraLix.Pages.Cards
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BaseCard : ContentView
    {
        public BaseCard()
        {
            InitializeComponent();
            // Property-changed callbacks do not run for a default value, so the button is hidden
            // here to match IsShowMoreVisible's default of false.
            ShowMoreButton.IsVisible = false;
        }

        public static readonly BindableProperty IsShowMoreVisibleProperty =
            BindableProperty.Create(nameof(IsShowMoreVisible), typeof(bool), typeof(BaseCard), false, BindingMode.OneWay, null, OnIsShowMoreVisibleChanged);

        public bool IsShowMoreVisible
        {
            get => (bool)GetValue(IsShowMoreVisibleProperty);
            set => SetValue(IsShowMoreVisibleProperty, value);
        }

        static void OnIsShowMoreVisibleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((BaseCard)bindable).ShowMoreButton.IsVisible = (bool)(newValue as bool?);
        }

        public static readonly BindableProperty HeaderProperty =
            BindableProperty.Create(nameof(Header), typeof(string), typeof(BaseCard), " ", BindingMode.OneWay, null, OnHeaderChanged);

        public string Header
        {
            get => (string)GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        /// <summary>
        /// Null or an empty string hides the label. A single space, like the default, keeps it
        /// visible with blank text.
        /// </summary>
        static void OnHeaderChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var baseCard = (BaseCard)bindable;
            var text = newValue as string;
            baseCard.HeaderLabel.Text = text;

            baseCard.HeaderLabel.IsVisible = !string.IsNullOrEmpty(text);
        }

        public static readonly BindableProperty CustomContentProperty =
            BindableProperty.Create(nameof(CustomContent), typeof(View), typeof(BaseCard), null, BindingMode.OneWay, null, OnContentChanged);

        public View CustomContent
        {
            get => (View)GetValue(CustomContentProperty);
            set => SetValue(CustomContentProperty, value);
        }

        /// <summary>
        /// Any value that is not a View, including null, clears the inner content.
        /// </summary>
        static void OnContentChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((BaseCard)bindable).ContentView.Content = newValue as View;
        }

        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(BaseCard), null, BindingMode.OneWay,
                                    propertyChanged: ItemsSourceChanged);

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        /// <summary>
        /// Only runs when a different collection reference is assigned, including null. Adding
        /// items to the same collection does not reach SetItems.
        /// </summary>
        static void ItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((BaseCard)bindable).SetItems();
        }

        /// <summary>
        /// Subclasses read ItemsSource here to rebuild their items.
        /// </summary>
        protected virtual void SetItems()
        {

        }

        /// <summary>
        /// Forwards the button click to the overridable hook.
        /// </summary>
        protected void ShowMoreButton_Clicked(Object sender, EventArgs e)
        {
            OnShowMoreButtonExecute();
        }

        protected virtual void OnShowMoreButtonExecute()
        {
        }
    }
}
