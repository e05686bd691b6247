/*
 * Defines the selectable reporting periods and turns each into a date range. A Period stores only
 * its type, grouping and selection flag. Its localized Name and its start and end dates are
 * recomputed on every read from the type and TimeProvider.Current.Today, with date helpers doing
 * the calendar arithmetic and the UTC variants converting the results. CreateNewPeriods and the
 * Periods constructor each build a fresh list of the same seven periods.
 */
using System;
using System.Collections.Generic;
using ObraLix.Helpers;
using ObraLix.Strings;
using ObraLix.ViewModels.Base;
using Plugin.Multilingual;

namespace ObraLix.Models
{
    public class Period : ExtendedBindableObject
    {
        private int _days;
        public int Days
        {
            get => _days;
            set => SetAndRaisePropertyChanged(ref _days, value);
        }

        /// <summary>
        /// Looks up the resource whose key is the enum name, such as Today, in the device culture;
        /// ResourceManager.GetString returns null when no such key exists.
        /// </summary>
        public string Name => AppResources.ResourceManager.GetString(PeriodType.ToString(), CrossMultilingual.Current.DeviceCultureInfo);        

        private PeriodType _periodType;
        public PeriodType PeriodType
        {
            get => _periodType;
            set => SetAndRaisePropertyChanged(ref _periodType, value);
        }

        private PeriodGroup _periodGroup;
        public PeriodGroup PeriodGroup
        {
            get => _periodGroup;
            set => SetAndRaisePropertyChanged(ref _periodGroup, value);
        }

        /// <summary>
        /// ToUniversalTime treats a value whose Kind is not Utc as local time, so the result shifts
        /// by the device's offset.
        /// </summary>
        public DateTime StartDateUTC => StartDate.ToUniversalTime();
        public DateTime StartDate
        {
            get
            {
                DateTime now = TimeProvider.Current.Today;
                switch (PeriodType)
                {
                    case PeriodType.Today: return now;
                    case PeriodType.Yesterday: return now.PreviousDay();
                    case PeriodType.Last7Days: return now.WeekEarlier();
                    case PeriodType.ThisWeek: return now.FirstDayOfWeek();
                    case PeriodType.ThisMonth: return now.FirstDayOfMonth();
                    case PeriodType.PreviousWeek: return now.PreviousWeek();
                    case PeriodType.PreviousMonth: return now.PreviousMonth().FirstDayOfMonth();
                    // Any PeriodType not listed falls back to the same start as Today.
                    default: return TimeProvider.Current.Today;
                }
            }
        }

        public DateTime EndDateUTC => EndDate.ToUniversalTime();
        public DateTime EndDate
        {
            get
            {
                DateTime now = TimeProvider.Current.Today;
                switch (PeriodType)
                {
                    case PeriodType.Today: return now.EndOfDay();
                    // Last7Days ends at the end of today, so today is part of the range.
                    case PeriodType.Last7Days: return now.EndOfDay();
                    case PeriodType.ThisWeek: return now.LastDayOfWeek().EndOfDay();
                    case PeriodType.ThisMonth: return now.LastDayOfMonth().EndOfDay();
                    case PeriodType.Yesterday: return now.PreviousDay().EndOfDay();
                    // Ends at the end of the day before this week's first day, so the previous
                    // week ends where the current week begins.
                    case PeriodType.PreviousWeek: return now.FirstDayOfWeek().AddDays(-1).EndOfDay();
                    case PeriodType.PreviousMonth: return now.PreviousMonth().LastDayOfMonth().EndOfDay();
                    default: return TimeProvider.Current.Today.EndOfDay();
                }
            }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get => _isSelected;
            set => SetAndRaisePropertyChanged(ref _isSelected, value);
        }

        public static List<Period> CreateNewPeriods()
        {
            // Today and Yesterday group by hour and the other five by day; the list keeps the
            // order in which the periods are built here.
            return new List<Period>()
            {
                new Period{PeriodType = PeriodType.Today, PeriodGroup = PeriodGroup.Hour},
                new Period{PeriodType = PeriodType.Yesterday, PeriodGroup = PeriodGroup.Hour},
                new Period{PeriodType = PeriodType.Last7Days, PeriodGroup = PeriodGroup.Day},
                new Period{PeriodType = PeriodType.ThisWeek, PeriodGroup = PeriodGroup.Day},
                new Period{PeriodType = PeriodType.PreviousWeek, PeriodGroup = PeriodGroup.Day},
                new Period{PeriodType = PeriodType.ThisMonth, PeriodGroup = PeriodGroup.Day},
                new Period{PeriodType = PeriodType.PreviousMonth, PeriodGroup = PeriodGroup.Day}
            };
        }
    }

    public class Periods
    {
        public List<Period> AllPeriods { get; set; }

        /// <summary>
        /// Builds the same seven periods as CreateNewPeriods in the same order; the two lists are
        /// separate literals, so a change to one is not reflected in the other, and each call makes
        /// new instances whose IsSelected starts false.
        /// </summary>
        public Periods()
        {
            AllPeriods = new List<Period>()
            {
                new Period{PeriodType = PeriodType.Today, PeriodGroup = PeriodGroup.Hour},
                new Period{PeriodType = PeriodType.Yesterday, PeriodGroup = PeriodGroup.Hour},
                new Period{PeriodType = PeriodType.Last7Days, PeriodGroup = PeriodGroup.Day},
                new Period{PeriodType = PeriodType.ThisWeek, PeriodGroup = PeriodGroup.Day},
                new Period{PeriodType = PeriodType.PreviousWeek, PeriodGroup = PeriodGroup.Day},
                new Period{PeriodType = PeriodType.ThisMonth, PeriodGroup = PeriodGroup.Day},
                new Period{PeriodType = PeriodType.PreviousMonth, PeriodGroup = PeriodGroup.Day}         
            };            
        }
    }
}
