/*
 * Json.NET models for a merchant account and its settings: Merchant carries a MerchantInfo, which
 * holds the timezone, the language and culture, and the currency description with its decimals,
 * separators and symbol placement.
 */
using Newtonsoft.Json;

namespace ObraLix.Models.Merchants
{
    public class Merchant
    {
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        /// <summary>
        /// The JSON keys DACODEXT and DAAUTH are used exactly as the API spells them.
        /// </summary>
        [JsonProperty(PropertyName = "DACODEXT")]
        public string MerchantId { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "DAAUTH")]
        public string AuthCode { get; set; }

        /// <summary>
        /// Any string conversion of a Merchant shows its Name, which is null when the payload had
        /// no name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// No JsonProperty, so Json.NET binds it under the key MerchantInfo.
        /// </summary>
        public MerchantInfo MerchantInfo { get; set; }
    }
    public class MerchantInfo
    {
        [JsonProperty("timezone")]
        public string Timezone { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
               
        [JsonProperty("language")]
        public MerchantLanguage Language { get; set; }

        [JsonProperty("merchant_id")]
        public string MerchantId { get; set; }

        [JsonProperty("currency")]
        public MerchantCurrency Currency { get; set; }
    }

    

    public class MerchantCurrency
    {
        [JsonProperty("decimals")]
        public int Decimals { get; set; }
        
        [JsonProperty("global_decimals")]
        public long GlobalDecimals { get; set; }
        
        /// <summary>
        /// The "," and "." defaults apply only when the key is absent; an explicit JSON null
        /// replaces them with null under Json.NET's default null handling.
        /// </summary>
        [JsonProperty("decimal_separator")]
        public string DecimalSeparator { get; set; } = ",";
        
        [JsonProperty("thousand_separator")]
        public string ThousandSeparator { get; set; } = ".";

        [JsonProperty("symbol")]
        public string Symbol { get; set; }
        
        [JsonProperty("description")]
        public string Description { get; set; }
        
        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("symbol_before")]
        public bool SymbolBefore { get; set; }
    }

    public class MerchantLanguage
    {
        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("culture")]
        public string Culture { get; set; }
    }
}
