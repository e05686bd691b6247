using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;

namespace ObraLix.Controls
{
    /// <summary>
    /// A Grid that lays out one tile per item of ItemsSource, made from ItemTemplate, left to right
    /// in MaxColumns equal columns, each row TileHeight high (Auto when TileHeight is not set).
    /// </summary>
    public class GridView : Grid
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
            nameof(ItemsSource), typeof(IEnumerable), typeof(GridView), null, propertyChanged: OnItemsSourceChanged);

        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(
            nameof(ItemTemplate), typeof(DataTemplate), typeof(GridView), null, propertyChanged: OnLayoutPropertyChanged);

        public static readonly BindableProperty MaxColumnsProperty = BindableProperty.Create(
            nameof(MaxColumns), typeof(int), typeof(GridView), 1, propertyChanged: OnLayoutPropertyChanged);

        public static readonly BindableProperty TileHeightProperty = BindableProperty.Create(
            nameof(TileHeight), typeof(double), typeof(GridView), -1d, propertyChanged: OnLayoutPropertyChanged);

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

        public int MaxColumns
        {
            get => (int)GetValue(MaxColumnsProperty);
            set => SetValue(MaxColumnsProperty, value);
        }

        public double TileHeight
        {
            get => (double)GetValue(TileHeightProperty);
            set => SetValue(TileHeightProperty, value);
        }

        private static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var grid = (GridView)bindable;
            FollowItems(oldValue, newValue, grid.OnItemsChanged);
            grid.CreateTiles();
        }

        private static void OnLayoutPropertyChanged(BindableObject bindable, object oldValue, object newValue) =>
            ((GridView)bindable).CreateTiles();

        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e) => CreateTiles();

        private void CreateTiles()
        {
            Children.Clear();
            ColumnDefinitions.Clear();
            RowDefinitions.Clear();
            var items = ItemsSource?.Cast<object>().ToList();
            if (items == null || ItemTemplate == null)
            {
                return;
            }
            var columns = Math.Max(1, MaxColumns);
            for (var c = 0; c < columns; c++)
            {
                ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            }
            var rowHeight = TileHeight > 0 ? new GridLength(TileHeight) : GridLength.Auto;
            for (var i = 0; i < items.Count; i++)
            {
                if (i % columns == 0)
                {
                    RowDefinitions.Add(new RowDefinition { Height = rowHeight });
                }
                var tile = CreateItemView(ItemTemplate, items[i], this);
                if (tile != null)
                {
                    Children.Add(tile, i % columns, i / columns);
                }
            }
        }

        /// <summary>
        /// Follows the changes of the new items, where they raise them, instead of the old ones'.
        /// ExtendedFlexLayout uses it too.
        /// </summary>
        internal static void FollowItems(object oldValue, object newValue, NotifyCollectionChangedEventHandler onChanged)
        {
            if (oldValue is INotifyCollectionChanged oldItems)
            {
                oldItems.CollectionChanged -= onChanged;
            }
            if (newValue is INotifyCollectionChanged newItems)
            {
                newItems.CollectionChanged += onChanged;
            }
        }

        /// <summary>
        /// The view of one item: the template (a DataTemplateSelector chooses per item) is created,
        /// the View is taken out of a ViewCell, and it is bound to the item. ExtendedFlexLayout
        /// uses it too.
        /// </summary>
        internal static View CreateItemView(DataTemplate template, object item, BindableObject container)
        {
            var chosen = template is DataTemplateSelector selector ? selector.SelectTemplate(item, container) : template;
            var content = chosen.CreateContent();
            var view = content is ViewCell cell ? cell.View : content as View;
            if (view != null)
            {
                view.BindingContext = item;
            }
            return view;
        }
    }
}
