/*
 * Page code-behind built on SlideOverKit's menu container, with build-time-compiled XAML;
 * construction just loads the markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Maps;
using OxyPlot;
using OxyPlot.Xamarin.Forms;
using Humanizer;
using SlideOverKit;

namespace ObraLix.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FilterAlarmsPage : SlideOverKit.MenuContainerPage
	{
		public FilterAlarmsPage ()
		{
			InitializeComponent ();
        }
    }
}
