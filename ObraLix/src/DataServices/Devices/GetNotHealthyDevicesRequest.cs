/*
 * Request for devices that are not healthy; it sends only the action name and app code, so the
 * filter string keeps its empty default.
 */
using ObraLix.DataServices.Base;

namespace ObraLix.DataServices.Devices
{
    public class GetNotHealthyDevicesRequest: BaseRequest
    {
        #region Constructor

        public GetNotHealthyDevicesRequest(string codApp) : base()
        {
            //Definimos la acción a realizar
            pTipAction = "appGetNotHealthyDeviceInfo";

            //Definimos la App
            pCodApp = codApp;

        }

        #endregion
    }
}
