/*
 * Shows a horizontally scrolling row with one button per period, taken from ItemsSource or, while
 * that is null, from Period.CreateNewPeriods. CreateButtons rebuilds both the button row and the
 * _periods list, then calls MarkSelected. MarkSelected restyles every button and sets each
 * period's IsSelected from SelectedItem. A button's Clicked event goes through Select, which
 * updates SelectedItem and then runs SelectedCommand.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using ObraLix.Models;
using Xamarin.Forms;

namespace ObraLix.Controls
{
    /// <summary>
    /// A horizontal row of period buttons. A tap (or Select) makes the period the SelectedItem,
    /// marks it IsSelected and runs SelectedCommand with it. Setting SelectedItem alone, as a
    /// binding does, only marks it.
    /// </summary>
    public class PeriodSelector : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
            nameof(ItemsSource), typeof(IEnumerable<Period>), typeof(PeriodSelector), null,
            propertyChanged: (bindable, oldValue, newValue) => ((PeriodSelector)bindable).CreateButtons());

        /// <summary>
        /// Two-way by default, so a period chosen by a tap flows back to the bound view model; a
        /// change to this property only restyles the buttons.
        /// </summary>
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(
            nameof(SelectedItem), typeof(Period), typeof(PeriodSelector), null, BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) => ((PeriodSelector)bindable).MarkSelected());

        public static readonly BindableProperty SelectedCommandProperty = BindableProperty.Create(
            nameof(SelectedCommand), typeof(ICommand), typeof(PeriodSelector), null);

        private readonly StackLayout _row = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 4 };
        /// <summary>
        /// Kept in the same order as the buttons in _row, because MarkSelected pairs them by index.
        /// </summary>
        private List<Period> _periods = new List<Period>();

        public PeriodSelector()
        {
            Content = new ScrollView { Orientation = ScrollOrientation.Horizontal, Content = _row };
            // Built here so the standard periods show before any ItemsSource is bound.
            CreateButtons();
        }

        /// <summary>
        /// The periods to choose from; while none are given, the standard periods are shown.
        /// </summary>
        public IEnumerable<Period> ItemsSource
        {
            get => (IEnumerable<Period>)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public Period SelectedItem
        {
            get => (Period)GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public ICommand SelectedCommand
        {
            get => (ICommand)GetValue(SelectedCommandProperty);
            set => SetValue(SelectedCommandProperty, value);
        }

        /// <summary>
        /// Does what a tap on the period's button does.
        /// </summary>
        public void Select(Period period)
        {
            // Calls made in code obey IsEnabled in the same way taps do.
            if (!IsEnabled)
            {
                return;
            }
            // Assigned before the command runs, so the button is already marked when the command
            // sees the period. Choosing the same period again raises no property change, but the
            // command still runs.
            SelectedItem = period;
            if (SelectedCommand?.CanExecute(period) == true)
            {
                SelectedCommand.Execute(period);
            }
        }

        private void CreateButtons()
        {
            // ToList takes a snapshot, so later changes to the source collection show only when
            // ItemsSource itself is set again.
            _periods = (ItemsSource ?? Period.CreateNewPeriods()).ToList();
            _row.Children.Clear();
            foreach (var period in _periods)
            {
                var button = new Button { Text = period.Name };
                // Each pass of the foreach has its own period variable, so each lambda selects the
                // period of its own button.
                button.Clicked += (sender, e) => Select(period);
                _row.Children.Add(button);
            }
            MarkSelected();
        }

        private void MarkSelected()
        {
            for (var i = 0; i < _periods.Count; i++)
            {
                // If SelectedItem is not in the list, every button is left unmarked; IsSelected is
                // written onto the Period objects themselves.
                var selected = _periods[i] == SelectedItem;
                _periods[i].IsSelected = selected;
                var button = (Button)_row.Children[i];
                button.FontAttributes = selected ? FontAttributes.Bold : FontAttributes.None;
                button.BackgroundColor = selected ? AccentColor() : Color.Transparent;
                button.TextColor = selected ? Color.White : Color.Default;
            }
        }

        private static Color AccentColor()
        {
            // The app's AccentColor resource when there is one, the platform's accent otherwise.
            object color = null;
            // Comparing with true also covers a null Application.Current, which falls back to the
            // platform accent.
            return Application.Current?.Resources.TryGetValue("AccentColor", out color) == true && color is Color accent
                ? accent
                : Color.Accent;
        }
    }
}
