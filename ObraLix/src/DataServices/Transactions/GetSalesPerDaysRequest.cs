/*
 * Builds the request for transactions grouped by day. It uses a SQL-style filter string that keeps
 * only operation times strictly between start and end. When a device id is given, the filter also
 * keeps only that device.
 */
using System;
using ObraLix.DataServices.Base;

namespace ObraLix.DataServices.Transactions
{
    public class GetSalesPerDaysRequest : BaseRequest
    {
        public GetSalesPerDaysRequest(string codApp, DateTime start, DateTime end, string deviceId = "")
        {

            pTipAction = "appGetTransactionsPerDays";
            pCodApp = codApp;

            if (!string.IsNullOrEmpty(deviceId))
            {
                // Ends in "and " so the date condition appended next joins it. Quotes in the id
                // are doubled.
                pJSonFilters += string.Format("TRID_DEVICE = '{0}' and ", deviceId.Replace("'", "''"));
            }

            // Format "s" writes yyyy-MM-ddTHH:mm:ss with no time zone. Both bounds are exclusive,
            // so a transaction at exactly start or end is left out.
            pJSonFilters += string.Format("TRDATETIME_OP > CONVERT(datetime,'{0}') AND TRDATETIME_OP < CONVERT(datetime,'{1}')", start.ToString("s"), end.ToString("s"));
        }
    }
}
