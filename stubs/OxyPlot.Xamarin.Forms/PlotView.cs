// Stand-in for OxyPlot.Xamarin.Forms (the Xamarin.Forms view that draws an OxyPlot PlotModel).
// Only what ObraLix uses: PlotView.Model and Color.ToOxyColor(); the model is kept, not drawn.
using Xamarin.Forms;

namespace OxyPlot.Xamarin.Forms
{
    /// <summary>
    /// A view showing one plot model.
    /// </summary>
    public class PlotView : View
    {
        public static readonly BindableProperty ModelProperty =
            BindableProperty.Create(nameof(Model), typeof(PlotModel), typeof(PlotView));

        public PlotModel Model
        {
            get => (PlotModel)GetValue(ModelProperty);
            set => SetValue(ModelProperty, value);
        }
    }

    public static class ConverterExtensions
    {
        /// <summary>
        /// Converts a Xamarin.Forms colour; Color.Default becomes OxyColors.Automatic.
        /// </summary>
        public static OxyColor ToOxyColor(this Color color)
        {
            if (color.IsDefault)
                return OxyColors.Automatic;
            return OxyColor.FromArgb(ToByte(color.A), ToByte(color.R), ToByte(color.G), ToByte(color.B));
        }

        static byte ToByte(double component)
        {
            return (byte)System.Math.Round(component * 255);
        }
    }
}
