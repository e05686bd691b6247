/*
 * Code-behind for a Xamarin.Forms page whose layout is declared in XAML and compiled at build
 * time.
 */
using ObraLix.Controls;
using ObraLix.Helpers;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObraLix.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlarmDetailPage : ContentPage
    {
        public AlarmDetailPage()
        {
            // Builds the XAML-declared controls; named elements stay null until this runs, so code
            // using them must follow it.
            InitializeComponent();
        }
    }
}
