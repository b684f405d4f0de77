using System.Configuration;
using System.Drawing;

namespace GalveRen.Properties
{
    /// <summary>
    /// The program's settings, kept per user between runs.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default { get { return defaultInstance; } }

        /// <summary>
        /// True until the settings of an earlier version have been copied over.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool UpgradeRequired
        {
            get { return (bool)this["UpgradeRequired"]; }
            set { this["UpgradeRequired"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool WindowMaximised
        {
            get { return (bool)this["WindowMaximised"]; }
            set { this["WindowMaximised"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0, 0")]
        public Point WindowLocation
        {
            get { return (Point)this["WindowLocation"]; }
            set { this["WindowLocation"] = value; }
        }

        /// <summary>
        /// Address of the time zone service (GoogleTimezoneAPI).
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("https://maps.googleapis.com/maps/api/timezone/json")]
        public string TimezoneApiUrl
        {
            get { return (string)this["TimezoneApiUrl"]; }
            set { this["TimezoneApiUrl"] = value; }
        }

        /// <summary>
        /// Address of the update information (UpdateManager).
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("https://www.welnovex.com/software/galveren/update.xml")]
        public string UpdateUrl
        {
            get { return (string)this["UpdateUrl"]; }
            set { this["UpdateUrl"] = value; }
        }
    }
}
