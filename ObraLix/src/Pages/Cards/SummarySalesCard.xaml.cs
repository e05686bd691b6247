using System.Collections.Generic;
using ObraLix.Models;
using Xamarin.Forms.Xaml;

namespace ObraLix.Pages.Cards
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SummarySalesCard : BaseCard
    {
        public SummarySalesCard()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows each Banner of ItemsSource as a tile; any other source empties the card.
        /// </summary>
        protected override void SetItems() => gridView.ItemsSource =
            ItemsSource as IEnumerable<Banner>;
    }
}
