/*
 * Draws two bar charts for a chosen period: one with cash and cashless sales, one with recharges.
 * SetItems is the entry point. It reads the card's ItemsSource as sparse per-date totals and fills
 * the gaps into one zero-padded entry per slot: hourly over 24 hours, or daily over the period's
 * span. It then rebuilds both OxyPlot models from that same list. PeriodSelected must be set
 * before items arrive, and _allTransactions must be filled before either chart is loaded, because
 * both series bind straight to it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ObraLix.DataServices.Interfaces;
using ObraLix.Helpers;
using ObraLix.Models;
using ObraLix.Models.Transactions;
using ObraLix.Strings;
using ObraLix.ViewModels.Base;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using OxyPlot.Xamarin.Forms;
using Plugin.Multilingual;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObraLix.Pages.Cards
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SalesChartCard : BaseCard
    {
        /// <summary>
        /// Binds two-way by default, so changes made by the card can flow back to the bound source.
        /// </summary>
        public static readonly BindableProperty PeriodSelectedProperty =
            BindableProperty.Create(propertyName: "PeriodSelected",
                returnType: typeof(Period),
                declaringType: typeof(SalesChartCard),
                defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// The totals as supplied by ItemsSource, which may skip dates or hours that had no
        /// activity; null when ItemsSource is not of this element type.
        /// </summary>
        private IEnumerable<TransactionsPerDateTime> _partialTransactions;

        /// <summary>
        /// The filled-in series with one entry per chart slot, shared as the ItemsSource of every
        /// bar series.
        /// </summary>
        private IEnumerable<TransactionsPerDateTime> _allTransactions;

        public SalesChartCard()
        {
            InitializeComponent();
            // Only visibility is switched here; the recharges model is still built in SetItems
            // whichever way the feature is set.
            RechargesChart.IsVisible = FeatureSwitcher.Feature<RecharguesInSalesFeature>.Is().Enabled;
        }

        public Period PeriodSelected
        {
            get => (Period)GetValue(PeriodSelectedProperty);
            set => SetValue(PeriodSelectedProperty, value);
        }

        /// <summary>
        /// The incoming items are stored before the null check, so they are kept even when no
        /// period is chosen yet. In that case the charts are left as they were. Hour grouping gives
        /// 24 hourly slots and any other grouping gives daily slots.
        /// </summary>
        protected override void SetItems()
        {
            _partialTransactions = ItemsSource as IEnumerable<TransactionsPerDateTime>;

            if (PeriodSelected == null)
            {
                return;
            }
            if (PeriodSelected?.PeriodGroup == PeriodGroup.Hour)
            {
                _allTransactions = GetSalesFullHoursPeriod();
            }
            else
            {
                _allTransactions = GetSalesFullDaysPeriod();
            }

            LoadSalesChart();
            LoadRechargesChart();
        }

        /// <summary>
        /// Makes one entry per day from StartDate, with zeros where no input matched. The loop runs
        /// while i is below TotalDays. Start on the 1st and end on the 8th gives 7 days (i = 0..6),
        /// and a fractional span such as 7.5 gives 8. A day matches when an input's DateTime.Date
        /// equals StartDate plus i days exactly, and only the first such input is used.
        /// </summary>
        private List<TransactionsPerDateTime> GetSalesFullDaysPeriod()
        {
            var allTransactions = new List<TransactionsPerDateTime>();
            for (var i = 0; i < (PeriodSelected.EndDate - PeriodSelected.StartDate).TotalDays; i++)
            {
                var currentDate = PeriodSelected.StartDate.AddDays(i);
                var salesPartial = _partialTransactions?.FirstOrDefault(a => a.DateTime.Date == currentDate);
                var salesCash = 0m;
                var salesCashless = 0m;
                var rechargues = 0m;
                if (salesPartial != null)
                {
                    salesCash = salesPartial.SalesCashValueWithDecimals;
                    salesCashless = salesPartial.SalesCashlessValueWithDecimals;
                    rechargues = salesPartial.RechargesValueWithDecimals;
                }

                allTransactions.Add(new TransactionsPerDateTime
                {
                    DateTime = currentDate,
                    SalesCashValueWithDecimals = salesCash,
                    SalesCashlessValueWithDecimals = salesCashless,
                    RechargesValueWithDecimals = rechargues
                });
            }
            return allTransactions;
        }

        /// <summary>
        /// Always makes exactly 24 entries stamped StartDate plus i hours. Inputs are matched by
        /// hour of day only, ignoring their date. An input at 13:40 on any day fills slot 13, which
        /// is stamped StartDate + 13h, and the first match per hour wins.
        /// </summary>
        private List<TransactionsPerDateTime> GetSalesFullHoursPeriod()
        {
            var allTransactions = new List<TransactionsPerDateTime>();

            for (var i = 0; i < 24; i++)
            {
                var salesPartial = _partialTransactions?.FirstOrDefault(a => a.DateTime.Hour == i);
                var salesCash = 0m;
                var salesCashless = 0m;
                var rechargues = 0m;
                if (salesPartial != null)
                {
                    salesCash = salesPartial.SalesCashValueWithDecimals;
                    salesCashless = salesPartial.SalesCashlessValueWithDecimals;
                    rechargues = salesPartial.RechargesValueWithDecimals;
                }

                allTransactions.Add(new TransactionsPerDateTime
                {
                    DateTime = PeriodSelected.StartDate.AddHours(i),
                    SalesCashValueWithDecimals = salesCash,
                    SalesCashlessValueWithDecimals = salesCashless,
                    RechargesValueWithDecimals = rechargues
                });
            }
            return allTransactions;
        }

        /// <summary>
        /// Reduces a culture's short date pattern to its day/month part by trimming characters from
        /// each end until the first and last are 'd' or 'M'. "yyyy-MM-dd" loses "yyyy-" to give
        /// "MM-dd", and "M/d/yyyy" loses "/yyyy" to give "M/d". If trimming would empty the string,
        /// the full pattern is returned.
        /// </summary>
        private static string FindMonthDayOnly(CultureInfo ci)
        {
            var datePattern = ci.DateTimeFormat.ShortDatePattern;

            while (datePattern[0] != 'd' && datePattern[0] != 'M')
            {
                datePattern = datePattern.Substring(1);

                if (datePattern.Length == 0)
                {
                    return ci.DateTimeFormat.ShortDatePattern;
                }
            }

            // Runs on the already front-trimmed pattern, so what it returns both starts and ends
            // with a day or month field.
            while (datePattern[datePattern.Length - 1] != 'd' &&
                   datePattern[datePattern.Length - 1] != 'M')
            {
                datePattern = datePattern.Substring(0, datePattern.Length - 1);

                if (datePattern.Length == 0)
                {
                    return ci.DateTimeFormat.ShortDatePattern;
                }
            }

            return datePattern;
        }

        private void LoadSalesChart()
        {
            // Pulls the merchant from the service locator on every reload.
            var merchant = ViewModelLocator.Instance.Resolve<IAuthenticationService>().CurrentMerchant;

            var plotModel1 = new PlotModel();
            // AbsoluteMinimum 0 keeps the value axis from being panned or zoomed below zero.
            plotModel1.Axes.Add(new LinearAxis
            {
                Position = AxisPosition.Left,
                MinimumPadding = 0,
                AbsoluteMinimum = 0,
                AxislineStyle = LineStyle.Solid,
                MinorTickSize = 0,
                MajorGridlineStyle = LineStyle.Solid,
                MinorGridlineStyle = LineStyle.Solid,
                AxislineColor = ((Color)Application.Current.Resources["GrayColor"]).ToOxyColor()
            });
            // The axis defaults to one label per day, using the device culture's month/day format.
            var dateTimeAxis = new DateTimeAxis
            {
                Position = AxisPosition.Bottom,
                IntervalType = DateTimeIntervalType.Days,
                StringFormat = FindMonthDayOnly(CrossMultilingual.Current.DeviceCultureInfo),
                MinimumPadding = 0,
                AbsoluteMinimum = 0,
                MinorTickSize = 0,
                MajorGridlineStyle = LineStyle.Solid,
                MinorGridlineStyle = LineStyle.Solid,
                AxislineColor = ((Color)Application.Current.Resources["GrayColor"]).ToOxyColor()
            };
            // This is decided by PeriodType, while the slot layout in SetItems is decided by
            // PeriodGroup; the two are checked separately.
            if (PeriodSelected.PeriodType == PeriodType.Yesterday ||
                PeriodSelected.PeriodType == PeriodType.Today)
            {
                dateTimeAxis.IntervalType = DateTimeIntervalType.Hours;
                dateTimeAxis.StringFormat = "HH:mm";
            }

            plotModel1.Axes.Add(dateTimeAxis);

            // OxyPlot reads DataFieldX and DataFieldY by property name from each item, so renaming
            // those properties on TransactionsPerDateTime quietly leaves the series empty instead
            // of failing to compile.
            var barSalesCash = new LinearBarSeries
            {
                Title = AppResources.SalesCash,
                ItemsSource = _allTransactions,
                DataFieldX = "DateTime",
                DataFieldY = "SalesCashValueWithDecimals",
                StrokeThickness = 0,
                StrokeColor = OxyColors.Transparent,
                FillColor = ((Color)Application.Current.Resources["SalesCashColor"]).ToOxyColor(),
                BarWidth = 10
            };

            // Both sales series share the same X values and bar width, so their bars overlap at
            // each slot rather than stacking side by side.
            var barSalesCashless = new LinearBarSeries
            {
                Title = AppResources.SalesCashless,
                ItemsSource = _allTransactions,
                DataFieldX = "DateTime",
                DataFieldY = "SalesCashlessValueWithDecimals",
                StrokeThickness = 0,
                StrokeColor = OxyColors.Transparent,
                FillColor = ((Color)Application.Current.Resources["SalesCashlessColor"]).ToOxyColor(),
                BarWidth = 10
            };
            plotModel1.LegendPlacement = LegendPlacement.Outside;
            plotModel1.LegendPosition = LegendPosition.TopCenter;
            plotModel1.LegendOrientation = LegendOrientation.Horizontal;
            // Series are drawn in the order they are added, so cash bars, added next, are painted
            // over the cashless ones.
            plotModel1.Series.Add(barSalesCashless);
            plotModel1.Series.Add(barSalesCash);
            plotModel1.PlotAreaBorderColor = OxyColors.Transparent;
            // Assigning a new model replaces the previous chart entirely; nothing from an earlier
            // load is reused.
            SalesChart.Model = plotModel1;
        }

        private void LoadRechargesChart()
        {
            var plotModel1 = new PlotModel();
            // Uses the same axis setup as the sales chart, so both cards show matching scales and
            // date labels for the same period.
            plotModel1.Axes.Add(new LinearAxis
            {
                Position = AxisPosition.Left,
                MinimumPadding = 0,
                AbsoluteMinimum = 0,
                AxislineStyle = LineStyle.Solid,
                MinorTickSize = 0,
                MajorGridlineStyle = LineStyle.Solid,
                MinorGridlineStyle = LineStyle.Solid,
                AxislineColor = ((Color)Application.Current.Resources["GrayColor"]).ToOxyColor()
            });
            var dateTimeAxis = new DateTimeAxis
            {
                Position = AxisPosition.Bottom,
                IntervalType = DateTimeIntervalType.Days,
                StringFormat = FindMonthDayOnly(CrossMultilingual.Current.DeviceCultureInfo),
                MinimumPadding = 0,
                AbsoluteMinimum = 0,
                MinorTickSize = 0,
                MajorGridlineStyle = LineStyle.Solid,
                MinorGridlineStyle = LineStyle.Solid,
                AxislineColor = ((Color)Application.Current.Resources["GrayColor"]).ToOxyColor()
            };
            // The same Today/Yesterday check as the sales chart, keeping both x-axes hourly or
            // daily together.
            if (PeriodSelected.PeriodType == PeriodType.Yesterday ||
                PeriodSelected.PeriodType == PeriodType.Today)
            {
                dateTimeAxis.IntervalType = DateTimeIntervalType.Hours;
                dateTimeAxis.StringFormat = "HH:mm";
            }

            plotModel1.Axes.Add(dateTimeAxis);

            // The single recharges series reads the same filled list as the sales chart, so a slot
            // with no recharges still shows as zero.
            var barRecharges = new LinearBarSeries
            {
                Title = AppResources.Recharges,
                ItemsSource = _allTransactions,
                DataFieldX = "DateTime",
                DataFieldY = "RechargesValueWithDecimals",
                StrokeThickness = 0,
                StrokeColor = OxyColors.Transparent,
                FillColor = ((Color)Application.Current.Resources["RechargesColor"]).ToOxyColor(),
                BarWidth = 10
            };

            plotModel1.Series.Add(barRecharges);
            plotModel1.LegendPlacement = LegendPlacement.Outside;
            plotModel1.LegendPosition = LegendPosition.TopCenter;
            plotModel1.LegendOrientation = LegendOrientation.Horizontal;
            plotModel1.PlotAreaBorderColor = OxyColors.Transparent;
            // The model is set even when RechargesChart is hidden, so turning the feature on later
            // only needs the view made visible.
            RechargesChart.Model = plotModel1;
        }
    }
}
