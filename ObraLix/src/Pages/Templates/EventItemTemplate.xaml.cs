/*
 * Code-behind for a reusable view whose layout is declared in XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObraLix.Pages.Templates
{
    public partial class EventItemTemplate : ContentView
    {
        public EventItemTemplate()
        {
            InitializeComponent();
        }
    }

}
