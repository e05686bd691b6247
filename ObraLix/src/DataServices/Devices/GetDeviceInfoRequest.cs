using System;
using ObraLix.DataServices.Base;

namespace ObraLix.DataServices.Devices
{
    /// <summary>
    /// Request para ver la información de una determinada máquina
    /// </summary>
    public class GetDeviceInfoRequest : BaseRequest
    {
        #region Constructor

        /// <summary>
        /// Asks the service for one device's information. The id goes inside a quoted filter
        /// literal, so each single quote is doubled: O'Brien becomes O''Brien. A null id gives an
        /// empty literal ''.
        /// </summary>
        public GetDeviceInfoRequest(string codApp,
            string deviceId
            ) : base()
        {
            //Definimos la acción a realizar
            pTipAction = "appGetDeviceInfo";

            //Definimos la APP
            pCodApp = codApp;

            //Definimos los Filtros
            pJSonFilters = $"DVID_DEVICE = '{deviceId?.Replace("'", "''")}'";
        }

        #endregion
    }
}
