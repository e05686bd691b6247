using System.Collections.Generic;
using System.Linq;
using ObraLix.Models.Alarms;
using ObraLix.Services.Interfaces;
using ObraLix.ViewModels;
using ObraLix.ViewModels.Base;
using Xamarin.Forms.Xaml;

namespace ObraLix.Pages.Cards
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlarmsActivedCard : BaseCard
    {
        /// <summary>
        /// Every active alarm, kept whole for the show-more page.
        /// </summary>
        private IEnumerable<Alarm> _alarms;

        public AlarmsActivedCard()
        {
            InitializeComponent();
        }

        protected override void SetItems()
        {
            _alarms = ItemsSource as IEnumerable<Alarm>;
            // Shows at most three, in the order given.
            alarmsList.ItemsSource = _alarms?.Take(3);
        }

        protected override void OnShowMoreButtonExecute()
        {
            ViewModelLocator.Instance.Resolve<INavigationService>().NavigateToAsync<AlarmsActivedViewModel>(_alarms);
        }
    }
}
