/*
 * Builds one child per item of ItemsSource from ItemTemplate and rebuilds them all whenever the
 * source, the template or an observable source's contents change. Item views come from
 * GridView.CreateItemView, so they are made as GridView's tiles are: a template selector chooses
 * per item, a ViewCell is unwrapped, and the view is bound to its item. Every child gets a tap
 * recognizer with one shared command and its own item as parameter. A tap sets SelectedItem, whose
 * change callback raises SelectedItemChanged; a tap on the item already selected raises the event
 * directly, so listeners hear every tap.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObraLix.Controls
{
    /// <summary>
    /// A FlexLayout with one child per item of ItemsSource, made from ItemTemplate. Tapping a child
    /// makes its item the SelectedItem and raises SelectedItemChanged, also when the same item is
    /// tapped again.
    /// </summary>
    public class ExtendedFlexLayout : FlexLayout
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
            nameof(ItemsSource), typeof(IEnumerable), typeof(ExtendedFlexLayout), null, propertyChanged: OnItemsSourceChanged);

        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(
            nameof(ItemTemplate), typeof(DataTemplate), typeof(ExtendedFlexLayout), null,
            propertyChanged: (bindable, oldValue, newValue) => ((ExtendedFlexLayout)bindable).CreateChildren());

        /// <summary>
        /// TwoWay, so a tap writes the item back to the bound view model; the callback runs only
        /// when the value really changes, which is why OnItemTapped raises the event itself for a
        /// repeat tap.
        /// </summary>
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(
            nameof(SelectedItem), typeof(object), typeof(ExtendedFlexLayout), null, BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) => ((ExtendedFlexLayout)bindable).SelectedItemChanged?.Invoke(bindable, EventArgs.Empty));

        private readonly ICommand _tapCommand;

        public ExtendedFlexLayout()
        {
            // A single command serves every child; the CommandParameter set per child tells the
            // items apart.
            _tapCommand = new Command<object>(OnItemTapped);
        }

        public event EventHandler SelectedItemChanged;

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        private static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var layout = (ExtendedFlexLayout)bindable;
            // Unhooks the old collection first, so a replaced source no longer triggers rebuilds
            // of this layout.
            GridView.FollowItems(oldValue, newValue, layout.OnItemsChanged);
            layout.CreateChildren();
        }

        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e) => CreateChildren();

        private void CreateChildren()
        {
            // Cleared before the null checks, so a missing source or template leaves the layout
            // empty; each rebuild discards every view with its recognizer, and no per-view state
            // survives.
            Children.Clear();
            if (ItemsSource == null || ItemTemplate == null)
            {
                return;
            }
            foreach (var item in ItemsSource)
            {
                var view = GridView.CreateItemView(ItemTemplate, item, this);
                // Template content that is neither a View nor a ViewCell gives null and is
                // skipped, so there can be fewer children than items.
                if (view != null)
                {
                    view.GestureRecognizers.Add(new TapGestureRecognizer { Command = _tapCommand, CommandParameter = item });
                    Children.Add(view);
                }
            }
        }

        private void OnItemTapped(object item)
        {
            // Equals copes with nulls and uses the item's own equality, so an equal but distinct
            // item counts as a repeat tap.
            if (Equals(SelectedItem, item))
            {
                SelectedItemChanged?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                SelectedItem = item;
            }
        }
    }
}
