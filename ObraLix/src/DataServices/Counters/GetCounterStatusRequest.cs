using System;
using ObraLix.DataServices.Base;

namespace ObraLix.DataServices.Counters
{
    /// <summary>
    /// Request para ver los contadores de una determinada máquina
    /// </summary>
    public class GetCounterStatusRequest : BaseRequest
    {
        #region Constructor

        /// <summary>
        /// Reads one device's counters. This filter uses COID_DEVICE rather than DVID_DEVICE.
        /// Quotes are doubled the same way, and a null id gives ''.
        /// </summary>
        public GetCounterStatusRequest(string codApp, 
            string deviceId
            ) : base ()
        {
            //Definimos la acción a realizar
            pTipAction = "appGetDeviceCounters";

            //Definimos la APP
            pCodApp = codApp;

            //Definimos os Filtros
            pJSonFilters = $"COID_DEVICE = '{deviceId?.Replace("'", "''")}'";
        }

        #endregion
    }
}
