using System.Windows.Input;
using Xamarin.Forms;

namespace ObraLix.Behaviors
{
    /// <summary>
    /// Attached ItemTappedCommand for a ListView: a tapped row runs the command with its item, and
    /// the row is deselected so the same row can be tapped again.
    /// </summary>
    public static class ItemTappedCommandListView
    {
        public static readonly BindableProperty ItemTappedCommandProperty = BindableProperty.CreateAttached(
            "ItemTappedCommand", typeof(ICommand), typeof(ItemTappedCommandListView), null,
            propertyChanged: OnItemTappedCommandChanged);

        public static ICommand GetItemTappedCommand(BindableObject bindable) =>
            (ICommand)bindable.GetValue(ItemTappedCommandProperty);

        public static void SetItemTappedCommand(BindableObject bindable, ICommand value) =>
            bindable.SetValue(ItemTappedCommandProperty, value);

        private static void OnItemTappedCommandChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is ListView listView)
            {
                // Removed first so the handler is hooked once however often the command changes.
                listView.ItemTapped -= OnItemTapped;
                if (newValue != null)
                {
                    listView.ItemTapped += OnItemTapped;
                }
            }
        }

        private static void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            var listView = (ListView)sender;
            var command = GetItemTappedCommand(listView);
            if (command != null && command.CanExecute(e.Item))
            {
                command.Execute(e.Item);
            }
            listView.SelectedItem = null;
        }
    }
}
