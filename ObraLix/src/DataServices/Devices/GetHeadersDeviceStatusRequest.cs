using ObraLix.DataServices.Base;

namespace ObraLix.DataServices.Devices
{
    /// <summary>
    /// Request para ver el estado global de las máquinas
    /// </summary>
    public class GetHeadersDeviceStatusRequest : BaseRequest
    {
        #region Constructor

        /// <summary>
        /// Asks for the overall status of the devices. No filter is set, so pJSonFilters stays an
        /// empty string.
        /// </summary>
        public GetHeadersDeviceStatusRequest(string codApp) : base()
        {
            //Definimos la acción a realizar
            pTipAction = "appGetDevicesGlobalStatus";

            //Definimos la APP
            pCodApp = codApp;
        }

        #endregion
    }
}
