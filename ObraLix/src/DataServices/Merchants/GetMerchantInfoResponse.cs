/*
 * Response shape for the merchant-info request; Json.NET fills MerchantInfo from the reply's
 * "merchant_info" field.
 */
using ObraLix.DataServices.Base;
using ObraLix.Models.Merchants;
using Newtonsoft.Json;

namespace ObraLix.DataServices.Merchants
{
    public class GetMerchantInfoResponse : BaseResponse
    {
        [JsonProperty(PropertyName = "merchant_info")]
        public BaseResult<MerchantInfo> MerchantInfo { get; set; }
    }
}
