namespace ZALTARA.Classes
{
    // An account on the accounts server.
    public class asjloginnew
    {
        public int id { get; set; }
        public string name { get; set; }
        public string phone { get; set; }
        public string password { get; set; }
        public string Username { get; set; }
        public string web { get; set; }
        public string timestamp { get; set; }
    }

    // A saved birth record on the horo records server.
    public class Horo
    {
        public int id { get; set; }
        public int userid { get; set; }
        public string name { get; set; }
        public string dob { get; set; }
        public string time { get; set; }
        public string country { get; set; }
        public string city { get; set; }
        /// <summary>
        /// These are numbers here but text in CityLocation, so copying a place into a Horo needs a
        /// parse.
        /// </summary>
        public double lat { get; set; }
        public double lon { get; set; }
        public double timezone { get; set; }
    }

    // One place of the records server's citylocation list.
    public class CityLocation
    {
        public string country { get; set; }
        public string city { get; set; }
        /// <summary>
        /// All three arrive as text. A value that is not a number fails only where it is parsed.
        /// </summary>
        public string latitude { get; set; }
        public string longitude { get; set; }
        public string timezone { get; set; }
    }

    // A country of the records server's citylocation list, with its time zone in hours.
    public class countries
    {
        public string country { get; set; }
        public double timezone { get; set; }
    }

    /// <summary>
    /// It has no members, so deserializing into it keeps nothing of the JSON.
    /// </summary>
    public class cities
    {
    }

    public class RootWeather
    {
    }
}

namespace ZALTARA.Classes.GeoApi
{
    public class Datum
    {
    }
}
