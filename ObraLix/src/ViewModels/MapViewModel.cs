/*
 * Gathers the devices to pin on the map. Devices passed as parameters, singly or in collections,
 * are used as given and nothing is fetched. Otherwise the not-healthy devices are fetched, and so
 * is the info of each healthy device, and the two are combined.
 */
using ObraLix.DataServices.Interfaces;
using ObraLix.Models.Devices;
using ObraLix.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ObraLix.ViewModels
{
    /// <summary>
    /// The devices to pin: the one or ones given as parameter, or all the merchant's devices.
    /// </summary>
    public class MapViewModel : ViewModelBase
    {
        private readonly IDevicesService _devicesService;

        public MapViewModel(IDevicesService devicesService)
        {
            _devicesService = devicesService;
        }

        private IEnumerable<DeviceInfo> _devicesInfo;
        public IEnumerable<DeviceInfo> DevicesInfo { get => _devicesInfo; set => SetAndRaisePropertyChanged(ref _devicesInfo, value); }

        public override async Task InitializeAsync(params object[] parameters)
        {
            // Single devices come first, followed by the contents of each collection, in parameter
            // order. A null parameter array counts as no parameters.
            var given = (parameters ?? new object[0]).OfType<DeviceInfo>()
                .Concat((parameters ?? new object[0]).OfType<IEnumerable<DeviceInfo>>().SelectMany(d => d)).ToList();
            if (given.Count > 0)
            {
                DevicesInfo = given;
                return;
            }

            IsBusy = true;
            try
            {
                // Healthy devices come without coordinates, so each one's info is read.
                var healthy = await _devicesService.GetHealthyDeviceStatus() ?? Enumerable.Empty<HealthyDeviceStatus>();
                // This sends one info request per healthy device, all running together; null
                // results are dropped below. Any failure sets Error and leaves DevicesInfo
                // unchanged.
                var healthyInfo = await Task.WhenAll(healthy.Select(d => _devicesService.GetDeviceInfo(d.DeviceId)));
                var notHealthy = await _devicesService.GetNotHealthyDeviceStatus() ?? Enumerable.Empty<DeviceInfo>();
                DevicesInfo = notHealthy.Concat(healthyInfo.Where(d => d != null)).ToList();
            }
            catch (Exception)
            {
                ConnectedControlStatus = ConnectedControlStatus.Error;
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
