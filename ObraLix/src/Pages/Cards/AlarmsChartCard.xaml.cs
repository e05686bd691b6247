/*
 * Draws a bar chart of alarm counts per time slot, with separate series for non-blocking and
 * blocking alarms. When the base card calls SetItems, the bound items are read as per-slot counts.
 * They are padded into a full grid for every Criticity value: 24 hourly slots for an hour-grouped
 * period, one slot per day otherwise, with zero wherever no entry matches. LoadChart then builds
 * an OxyPlot model from that grid and assigns it to the chart. The period change callback has no
 * body, so a new period is only reflected at the next SetItems call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObraLix.Models;
using ObraLix.Models.Alarms;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using OxyPlot.Xamarin.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObraLix.Pages.Cards
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlarmsChartCard : BaseCard
    {
        /// <summary>
        /// Raw counts from ItemsSource; null when ItemsSource is not a sequence of
        /// AlarmPerDateTime, in which case every padded slot gets zero.
        /// </summary>
        private IEnumerable<AlarmPerDateTime> _partialAlarmsPerDate;
        /// <summary>
        /// Padded grid read by both chart series; null when no period is selected.
        /// </summary>
        private IEnumerable<AlarmPerDateTime> _allAlarms;
        
        public AlarmsChartCard()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Two-way bindable period that chooses both the slot grid and the date axis format.
        /// </summary>
        public static readonly BindableProperty PeriodSelectedProperty = BindableProperty.Create(
            nameof(PeriodSelected),
            typeof(Period),
            typeof(AlarmsChartCard),
            null,
            BindingMode.TwoWay,
            propertyChanged: OnPeriodSelectedChanged);
        
        private static void OnPeriodSelectedChanged(BindableObject bindable, object oldValue, object newValue)
        {

        }

        public Period PeriodSelected
        {
            get => (Period) GetValue(PeriodSelectedProperty);
            set => SetValue(PeriodSelectedProperty, value);
        }

        protected override void SetItems()
        {
            _partialAlarmsPerDate = ItemsSource as IEnumerable<AlarmPerDateTime>;

            // A null period fails this test and takes the daily branch, which returns null, so
            // LoadChart later draws nothing.
            if (PeriodSelected?.PeriodGroup == PeriodGroup.Hour)
            {
                _allAlarms = GetAlarmsFullHoursPeriod();
            }
            else
            {
                _allAlarms = GetAlarmsFullDaysPeriod();
            }

            LoadChart();
        }

        /// <summary>
        /// Slots are StartDate plus 0 to 23 hours, repeated for each criticity value. Only the hour
        /// of each entry is compared, and the first match wins. For example, a Blocking entry at
        /// 14:30 with Count 3 fills the Blocking slot at StartDate plus 14 hours with 3.
        /// </summary>
        private List<AlarmPerDateTime> GetAlarmsFullHoursPeriod()
        {
            var fullAlarmsDate = new List<AlarmPerDateTime>();

            foreach (var crit in Enum.GetValues(typeof(Criticity)))
            {
                for (int hour = 0; hour < 24; hour++)
                {
                    var alarmPerDateTime = _partialAlarmsPerDate?.FirstOrDefault(a => a.DateTime.Hour == hour && a.Criticity == (Criticity) crit);
                    int value = 0;

                    if (alarmPerDateTime != null)
                    {
                        value = alarmPerDateTime.Count;
                    }

                    fullAlarmsDate.Add(new AlarmPerDateTime
                    {
                        DateTime = PeriodSelected.StartDate.AddHours(hour),
                        Count = value,
                        Criticity = (Criticity) crit
                    });
                }
            }

            return fullAlarmsDate;
        }
        
        /// <summary>
        /// Builds one slot per day from StartDate for each criticity value, or returns null without
        /// a period.
        /// </summary>
        private List<AlarmPerDateTime> GetAlarmsFullDaysPeriod()
        {
            if (PeriodSelected == null)
            {
                return null;
            }

            var alarmPerDates = new List<AlarmPerDateTime>();

            foreach (var crit in Enum.GetValues(typeof(Criticity)))
            {
                // TotalDays can be fractional, so a 6.5-day span gives i from 0 to 6, which is
                // seven slots. An end date equal to the start date gives none.
                for (int i = 0; i < (PeriodSelected.EndDate - PeriodSelected.StartDate).TotalDays; i++)
                {
                    // The entry's date part is compared with StartDate.AddDays(i), which keeps
                    // StartDate's time of day, so entries match only when that value falls at
                    // midnight.
                    var alarmPerDateTime = _partialAlarmsPerDate?.FirstOrDefault(a => a.DateTime.Date == PeriodSelected.StartDate.AddDays(i) && a.Criticity == (Criticity) crit);
                    int value = 0;

                    if (alarmPerDateTime != null)
                    {
                        value = alarmPerDateTime.Count;
                    }

                    alarmPerDates.Add(new AlarmPerDateTime
                    {
                        DateTime = PeriodSelected.StartDate.AddDays(i),
                        Count = value,
                        Criticity = (Criticity) crit
                    });
                }
            }

            return alarmPerDates;
        }
        
        private void LoadChart()
        {
            // Returning here also keeps the Where calls below from running on a null _allAlarms.
            if (PeriodSelected == null)
            {
                return;
            }
            
            var plotModel = new PlotModel();
            
            // The count axis is pinned so bars rise from zero.
            plotModel.Axes.Add(new LinearAxis
            {
                Position = AxisPosition.Left,
                MinimumPadding = 0.0,
                AbsoluteMinimum = 0.0,
                MinorTickSize = 0.0,
                MajorGridlineStyle = LineStyle.Solid,
                MinorGridlineStyle = LineStyle.Solid,
                AxislineColor = ((Color)Application.Current.Resources["GrayColor"]).ToOxyColor(),
            });

            // By default ticks fall on days and are labelled day-month.
            var dateAxis = new DateTimeAxis
            {
                Position = AxisPosition.Bottom,
                IntervalType = DateTimeIntervalType.Days,
                StringFormat = "dd-MM",
                MinimumPadding = 0.0,
                AbsoluteMinimum = 0.0,
                MinorTickSize = 0.0,
                MajorGridlineStyle = LineStyle.Solid,
                MinorGridlineStyle = LineStyle.Solid,
                AxislineColor = ((Color)Application.Current.Resources["GrayColor"]).ToOxyColor()
            };

            // This check uses PeriodType, while the slot grid was chosen by PeriodGroup, so the
            // tick unit and the slot unit are set independently.
            if (PeriodSelected.PeriodType == PeriodType.Yesterday || PeriodSelected.PeriodType == PeriodType.Today)
            {
                dateAxis.IntervalType = DateTimeIntervalType.Hours;
                dateAxis.StringFormat = "HH:mm";
            }

            plotModel.Axes.Add(dateAxis);

            // DataFieldX and DataFieldY name the item properties read for each bar. Zero-count
            // slots still produce points.
            var nonBlocking = new LinearBarSeries
            {
                Title = Strings.AppResources.NonBlocking,
                ItemsSource = _allAlarms.Where(a => a.Criticity == Criticity.NonBlocking),
                DataFieldX = "DateTime",
                DataFieldY = "Count",
                StrokeThickness = 0,
                StrokeColor = OxyColors.Transparent,
                FillColor = ((Color) Application.Current.Resources["DevicesWarningColor"]).ToOxyColor(),
                BarWidth = 10,
            };
            
            var blocking = new LinearBarSeries
            {
                Title = Strings.AppResources.Blocking,
                ItemsSource = _allAlarms.Where(a => a.Criticity == Criticity.Blocking),
                DataFieldX = "DateTime",
                DataFieldY = "Count",
                StrokeThickness = 0,
                StrokeColor = OxyColors.Transparent,
                FillColor = ((Color) Application.Current.Resources["DevicesErrorColor"]).ToOxyColor(),
                BarWidth = 10,
            };

            plotModel.LegendPlacement = LegendPlacement.Outside;
            plotModel.LegendPosition = LegendPosition.TopCenter;
            plotModel.LegendOrientation = LegendOrientation.Horizontal;

            plotModel.Series.Add(nonBlocking);
            plotModel.Series.Add(blocking);
            plotModel.PlotAreaBorderColor = OxyColors.Transparent;
            
            // Assigning a fresh model replaces whatever the chart showed before.
            chart.Model = plotModel;
        }
    }
}
