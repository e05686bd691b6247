using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using ObraLix.Models.Devices;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace ObraLix.Behaviors
{
    /// <summary>
    /// Puts a pin on the map for every device of ItemsSource and moves the map to show them all.
    /// The behaviour takes the map's BindingContext, so ItemsSource binds to the page's view model.
    /// </summary>
    public class MapBehavior : Behavior<Map>
    {
        /// <summary>
        /// The smallest radius shown, so a single device is not zoomed in to the street.
        /// </summary>
        private const double MinRadiusKm = 1d;
        private const double EarthRadiusKm = 6371d;

        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
            nameof(ItemsSource), typeof(IEnumerable<DeviceInfo>), typeof(MapBehavior), null, propertyChanged: OnItemsSourceChanged);

        private Map _map;

        public IEnumerable<DeviceInfo> ItemsSource
        {
            get => (IEnumerable<DeviceInfo>)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        protected override void OnAttachedTo(Map map)
        {
            base.OnAttachedTo(map);
            _map = map;
            BindingContext = map.BindingContext;
            map.BindingContextChanged += OnMapBindingContextChanged;
            UpdatePins();
        }

        protected override void OnDetachingFrom(Map map)
        {
            map.BindingContextChanged -= OnMapBindingContextChanged;
            BindingContext = null;
            _map = null;
            base.OnDetachingFrom(map);
        }

        private void OnMapBindingContextChanged(object sender, EventArgs e) => BindingContext = _map.BindingContext;

        private static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var behavior = (MapBehavior)bindable;
            if (oldValue is INotifyCollectionChanged oldItems)
            {
                oldItems.CollectionChanged -= behavior.OnItemsChanged;
            }
            if (newValue is INotifyCollectionChanged newItems)
            {
                newItems.CollectionChanged += behavior.OnItemsChanged;
            }
            behavior.UpdatePins();
        }

        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e) => UpdatePins();

        private void UpdatePins()
        {
            if (_map == null)
            {
                return;
            }
            _map.Pins.Clear();
            var devices = ItemsSource?.Where(d => d != null).ToList();
            if (devices == null || devices.Count == 0)
            {
                return;
            }
            foreach (var device in devices)
            {
                _map.Pins.Add(new Pin
                {
                    Label = device.Alias,
                    Address = device.DeviceSerial ?? device.DeviceModel,
                    Position = new Position(device.Latitude, device.Longitude),
                    Type = PinType.Place
                });
            }
            // The centre is the mean of the positions; the radius reaches a fifth beyond the farthest
            // pin, so no pin sits on the edge.
            var center = new Position(devices.Average(d => d.Latitude), devices.Average(d => d.Longitude));
            var radiusKm = Math.Max(MinRadiusKm, 1.2d * _map.Pins.Max(p => DistanceKm(center, p.Position)));
            _map.MoveToRegion(MapSpan.FromCenterAndRadius(center, Distance.FromKilometers(radiusKm)));
        }

        /// <summary>
        /// Great-circle distance by the haversine formula.
        /// </summary>
        private static double DistanceKm(Position from, Position to)
        {
            double Radians(double degrees) => degrees * Math.PI / 180d;
            var dLat = Radians(to.Latitude - from.Latitude);
            var dLon = Radians(to.Longitude - from.Longitude);
            var a = Math.Pow(Math.Sin(dLat / 2), 2)
                + Math.Cos(Radians(from.Latitude)) * Math.Cos(Radians(to.Latitude)) * Math.Pow(Math.Sin(dLon / 2), 2);
            return 2 * EarthRadiusKm * Math.Asin(Math.Min(1d, Math.Sqrt(a)));
        }
    }
}
