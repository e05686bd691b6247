using ObraLix.DataServices.Base;

namespace ObraLix.DataServices.Devices
{
    /// <summary>
    /// Lists the healthy devices. Only the action and the app code are sent, with no filter.
    /// </summary>
    public class GetHealthyDevicesRequest : BaseRequest
    {

        #region Constructor

        public GetHealthyDevicesRequest(string codApp) : base()
        {
            //Definimos la acción a realizar
            pTipAction = "appGetHealthyDevices";

            //Definimos la App
            pCodApp = codApp;

        }

        #endregion
    }
}
