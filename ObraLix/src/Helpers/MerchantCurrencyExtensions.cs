/*
 * Turns integer amounts in a currency's smallest unit into decimals and display strings using the
 * merchant's currency settings; the string method scales through ToMerchantCurrency, or prints the
 * plain integer when no currency is set.
 */
using ObraLix.Models.Merchants;
using System;
using System.Globalization;

namespace ObraLix.Helpers
{
    /// <summary>
    /// Money comes in the smallest unit of the merchant's currency (cents for 2 decimals).
    /// </summary>
    public static class MerchantCurrencyExtensions
    {
        public static decimal ToMerchantCurrency(this int value, Merchant merchant)
        {
            // Any missing link in the chain counts as 0 decimals, so the value comes back
            // unscaled.
            var decimals = merchant?.MerchantInfo?.Currency?.Decimals ?? 0;
            // For example 123456 with 2 decimals divides by 100, giving 1234.56.
            return value / (decimal)Math.Pow(10, decimals);
        }

        /// <summary>
        /// For example 123456 with 2 decimals, "," and "." and the symbol after gives "1.234,56 €".
        /// </summary>
        public static string ToMerchantCurrencyString(this int value, Merchant merchant)
        {
            var currency = merchant?.MerchantInfo?.Currency;
            if (currency == null)
                return value.ToString(CultureInfo.InvariantCulture);

            var format = new NumberFormatInfo
            {
                NumberDecimalSeparator = currency.DecimalSeparator ?? ",",
                NumberGroupSeparator = currency.ThousandSeparator ?? ".",
                NumberDecimalDigits = currency.Decimals
            };
            var text = value.ToMerchantCurrency(merchant).ToString("N", format);

            if (string.IsNullOrEmpty(currency.Symbol))
                return text;
            // The symbol goes before the number with no space, or after it with one space.
            return currency.SymbolBefore ? $"{currency.Symbol}{text}" : $"{text} {currency.Symbol}";
        }
    }
}
