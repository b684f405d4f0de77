using System;
using System.Globalization;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace GalveRen
{
    /// <summary>
    /// Asks Google's Time Zone API (its address is the TimezoneApiUrl setting) for the time zone
    /// of a place at a moment.
    /// </summary>
    public static class GoogleTimezoneAPI
    {
        /// <summary>
        /// The API's answer, its fields named as the API names them; offsets are in seconds.
        /// </summary>
        [DataContract]
        public class TimeZoneResponse
        {
            [DataMember] public double dstOffset;
            [DataMember] public double rawOffset;
            [DataMember] public string status;
            [DataMember] public string timeZoneName;
            [DataMember] public string errorMessage;

            /// <summary>
            /// The offset from UTC in force: standard offset plus daylight saving.
            /// </summary>
            public TimeSpan GetOffset()
            {
                return TimeSpan.FromSeconds(rawOffset + dstOffset);
            }
        }

        /// <summary>
        /// Throws when the service can't be reached or answers with a status other than OK.
        /// </summary>
        public static TimeZoneResponse GetTimezone(decimal latitude, decimal longitude, DateTime time)
        {
            long timestamp = (long)time.ToUniversalTime().Subtract(new DateTime(1970, 1, 1)).TotalSeconds;
            string url = string.Format(CultureInfo.InvariantCulture, "{0}?location={1},{2}&timestamp={3}",
                Properties.Settings.Default.TimezoneApiUrl, latitude, longitude, timestamp);

            TimeZoneResponse response;
            using (WebClient client = new WebClient())
            using (var stream = client.OpenRead(url))
            {
                response = (TimeZoneResponse)new DataContractJsonSerializer(typeof(TimeZoneResponse)).ReadObject(stream);
            }
            if (response.status != "OK")
                throw new Exception("Time zone lookup failed: " + response.status + " " + response.errorMessage);
            return response;
        }
    }
}
