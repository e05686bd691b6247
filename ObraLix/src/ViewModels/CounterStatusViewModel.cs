/*
 * Takes the first tube collection found among the navigation parameters and copies it into a list.
 * It then sets the status to NoData when that list is empty and to Normal otherwise.
 */
using ObraLix.Models.Counters;
using ObraLix.ViewModels.Base;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ObraLix.ViewModels
{
    /// <summary>
    /// Every tube given as parameter.
    /// </summary>
    public class CounterStatusViewModel : ViewModelBase
    {
        private List<Tube> _counters;
        public List<Tube> Counters { get => _counters; set => SetAndRaisePropertyChanged(ref _counters, value); }

        public override Task InitializeAsync(params object[] parameters)
        {
            // Null parameters, or none of the right type, give an empty list, so Counters is never
            // null after this line.
            Counters = parameters?.OfType<IEnumerable<Tube>>().FirstOrDefault()?.ToList() ?? new List<Tube>();
            ConnectedControlStatus = Counters.Count == 0 ? ConnectedControlStatus.NoData : ConnectedControlStatus.Normal;
            return Task.CompletedTask;
        }
    }
}
