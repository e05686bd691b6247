/*
 * Monitor detail view model that adds nothing to its inherited base class.
 */
using ObraLix.DataServices.Interfaces;

namespace ObraLix.ViewModels.CustomDevices
{
    public class CashlogyMonitorDetailViewModel : CommonMonitorDetaiViewModel
    {
        /// <summary>
        /// Hands both services unchanged to the base constructor; the empty body does no further
        /// setup.
        /// </summary>
        public CashlogyMonitorDetailViewModel(IAuthenticationService authenticationService, IDevicesService devicesServices): base(authenticationService, devicesServices)
        {
            
        }
    }
}
