/*
 * Monitor detail view model with no members of its own; all behavior comes from the base class.
 */
using ObraLix.DataServices.Interfaces;

namespace ObraLix.ViewModels.CustomDevices
{
    public class TalronixMonitorDetailViewModel : CommonMonitorDetaiViewModel
    {
        /// <summary>
        /// Forwards both services straight to the base constructor.
        /// </summary>
        public TalronixMonitorDetailViewModel(IAuthenticationService authenticationService, IDevicesService devicesServices) : base(authenticationService, devicesServices)
        {
        }
    }
}
