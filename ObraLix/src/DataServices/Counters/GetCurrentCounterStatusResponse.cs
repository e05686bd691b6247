/*
 * Counter status response in which the "counters" JSON block becomes a count plus an array of
 * CounterStatus records.
 */
using ObraLix.DataServices.Base;
using ObraLix.Models.Counters;
using Newtonsoft.Json;

namespace ObraLix.DataServices.Counters
{
    public class GetCurrentCounterStatusResponse : BaseResponse
    {

        #region Properties

        [JsonProperty("counters")]
        public BaseResult<CounterStatus> CountersStatus { get; set; }

        #endregion
    }
}
