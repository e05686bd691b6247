/*
 * Response shape for the per-day sales request; Json.NET fills Sales from the reply's
 * "transactions" field.
 */
using ObraLix.DataServices.Base;
using ObraLix.Models.Transactions;
using Newtonsoft.Json;

namespace ObraLix.DataServices.Transactions
{
    public class GetSalesPerDaysResponse : BaseResponse
    {
        [JsonProperty(PropertyName = "transactions")]
        public BaseResult<TransactionsPerDateTime> Sales { get; set; }
    }
}
