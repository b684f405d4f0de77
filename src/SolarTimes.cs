using System;

namespace GalveRen
{
    /// <summary>
    /// Sunrise and sunset for a place and date by the sunrise equation (mean anomaly, equation of
    /// centre, ecliptic longitude, declination), with the sun's upper limb and refraction at
    /// -0.833 degrees. Times are of day, local to the given timezone.
    /// </summary>
    class SolarTimes
    {
        private const double J2000 = 2451545.0;
        private static readonly DateTime J2000Date = new DateTime(2000, 1, 1, 12, 0, 0);

        public TimeSpan Sunrise { get; private set; }
        public TimeSpan Sunset { get; private set; }

        public SolarTimes(decimal latitude, decimal longitude, DateTime date, double timezone_minutes)
        {
            double lat = (double)latitude, lng = (double)longitude;
            // Days from J2000 to local noon of the date, shifted by the longitude.
            double n = date.Date.Subtract(J2000Date.Date).TotalDays;
            double jstar = n - lng / 360.0;
            double m = (357.5291 + 0.98560028 * jstar) % 360;
            double c = 1.9148 * sin(m) + 0.0200 * sin(2 * m) + 0.0003 * sin(3 * m);
            double lambda = (m + c + 180 + 102.9372) % 360;
            double transit = jstar + 0.0053 * sin(m) - 0.0069 * sin(2 * lambda);
            double declination = Math.Asin(sin(lambda) * sin(23.4397));
            double cosw = (sin(-0.833) - sin(lat) * Math.Sin(declination)) / (cos(lat) * Math.Cos(declination));
            // Polar day or night: the sun stays above or below the horizon all day.
            double w = Math.Acos(Math.Max(-1, Math.Min(1, cosw))) * 180 / Math.PI;

            Sunrise = local(transit - w / 360, timezone_minutes);
            Sunset = local(transit + w / 360, timezone_minutes);
        }

        private static TimeSpan local(double days, double timezone_minutes)
        {
            return J2000Date.AddDays(days).AddMinutes(timezone_minutes).TimeOfDay;
        }

        private static double sin(double degrees) { return Math.Sin(degrees * Math.PI / 180); }
        private static double cos(double degrees) { return Math.Cos(degrees * Math.PI / 180); }
    }
}
