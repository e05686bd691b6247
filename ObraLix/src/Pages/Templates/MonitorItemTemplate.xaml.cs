/*
 * Code-behind for a ContentView whose layout comes from its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObraLix.Pages.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MonitorItemTemplate : ContentView
    {
        public MonitorItemTemplate()
        {
            // Builds the XAML-declared child views; fields for named elements stay null until this
            // runs.
            InitializeComponent();
        }
    }
}
