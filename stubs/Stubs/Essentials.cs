// Stands in for Xamarin.Essentials (the device): Preferences kept in memory, Connectivity always online,
// Geocoding from the small table of places in stubs/places.json; Launcher and Share print what a device would open.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue)
        {
            lock (values)
                return values.TryGetValue(key, out object value) && value is T found ? found : defaultValue;
        }

        static void Put(string key, object value)
        {
            lock (values)
                values[key] = value;
        }

        public static string Get(string key, string defaultValue) => Get<string>(key, defaultValue);
        public static int Get(string key, int defaultValue) => Get<int>(key, defaultValue);
        public static void Set(string key, string value) => Put(key, value);
        public static void Set(string key, int value) => Put(key, value);

        public static void Clear()
        {
            lock (values)
                values.Clear();
        }
    }

    public enum NetworkAccess { Unknown, None, Local, ConstrainedInternet, Internet }

    public enum ConnectionProfile { Unknown, WiFi }

    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess => NetworkAccess.Internet;
        /// <summary>
        /// Always a single WiFi profile, while Xamarin.Essentials lists the connection types the
        /// device is actually using.
        /// </summary>
        public static IEnumerable<ConnectionProfile> ConnectionProfiles => new[] { ConnectionProfile.WiFi };
    }

    public class Location
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double? Altitude { get; set; }
    }

    public class Placemark
    {
        public string CountryName { get; set; }
    }

    public static class Geocoding
    {
        class Place
        {
            public string city { get; set; }
            public string country { get; set; }
            public double latitude { get; set; }
            public double longitude { get; set; }
        }

        static readonly List<Place> places = JsonSerializer.Deserialize<List<Place>>(
            typeof(Geocoding).Assembly.GetManifestResourceStream("places.json"));

        public static Task<IEnumerable<Location>> GetLocationsAsync(string address)
        {
            return Task.FromResult(places.Where(p => string.Equals(p.city, address, StringComparison.OrdinalIgnoreCase))
                .Select(p => new Location { Latitude = p.latitude, Longitude = p.longitude }));
        }

        public static Task<IEnumerable<Placemark>> GetPlacemarksAsync(double latitude, double longitude)
        {
            // Only exact coordinates from the table give a placemark, and anything else gives an
            // empty sequence, whereas Xamarin.Essentials reverse-geocodes any point through the
            // platform.
            return Task.FromResult(places.Where(p => p.latitude == latitude && p.longitude == longitude)
                .Select(p => new Placemark { CountryName = p.country }));
        }
    }

    public static class Launcher
    {
        public static Task OpenAsync(string uri)
        {
            Console.WriteLine("OPEN " + uri);
            return Task.CompletedTask;
        }
    }

    public class ShareTextRequest
    {
        public string Text { get; set; }
    }

    public static class Share
    {
        public static Task RequestAsync(ShareTextRequest request)
        {
            Console.WriteLine("SHARE " + request.Text);
            return Task.CompletedTask;
        }
    }

    public static class Permissions
    {
        /// <summary>
        /// Empty here; in Xamarin.Essentials it is a permission whose status can be checked and
        /// requested.
        /// </summary>
        public class CalendarRead { }
    }

    public class FeatureNotSupportedException : NotSupportedException { }
}
