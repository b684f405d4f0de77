using System;

namespace GalveRen
{
    /// <summary>
    /// Estimates how many days a set of batteries runs the recorder: a standing draw all day, a
    /// larger draw while recording, and the cost of writing each sector of data to the card.
    /// </summary>
    class ExpressBatteryEstimate
    {
        public enum BatteryType
        {
            CarbonZinc,
            Alkaline,
            Lithium1v5,
            Lithium3v6,
            NiMhNiCd,
            SLA12v
        }

        /// <summary>
        /// Power drawn while idle between recording windows, in mW.
        /// </summary>
        public const double StandbyPowermW = 3.0;
        /// <summary>
        /// Power drawn while listening and recording, in mW.
        /// </summary>
        public const double RecordingPowermW = 60.0;
        /// <summary>
        /// Writing one 512-byte sector to the card costs as much as this many microseconds of
        /// recording.
        /// </summary>
        public const double EquivelantUsPerSector = 2000.0;
        /// <summary>
        /// Sectors a second of recording fills at the full data volume.
        /// </summary>
        public const double RecordingSectorsPerSec = 1000.0;
        /// <summary>
        /// Share of a battery's rated charge that the recorder can use before it stops.
        /// </summary>
        public const double UsableCapacity = 0.85;

        public BatteryType Battery { get; set; }
        public int CapacitymAh { get; set; }
        public Express.Mode Mode { get; set; }
        /// <summary>
        /// Share of the full data volume written while recording (0.05 low to 0.2 high).
        /// </summary>
        public double RecordingRate { get; set; }
        public double RecordingHours { get; set; }

        /// <summary>
        /// Rated capacity of one cell of the type, in mAh.
        /// </summary>
        public static int StandardCapacity(BatteryType type)
        {
            switch (type)
            {
                case BatteryType.CarbonZinc: return 1100;
                case BatteryType.Alkaline: return 2500;
                case BatteryType.Lithium1v5: return 3000;
                case BatteryType.Lithium3v6: return 2400;
                case BatteryType.NiMhNiCd: return 2000;
                default: return 7000;
            }
        }

        /// <summary>
        /// Voltage of the battery pack: four cells, or one 12 V sealed lead-acid battery.
        /// </summary>
        private static double PackVoltage(BatteryType type)
        {
            switch (type)
            {
                case BatteryType.Lithium3v6: return 4 * 3.6;
                case BatteryType.NiMhNiCd: return 4 * 1.2;
                case BatteryType.SLA12v: return 12.0;
                default: return 4 * 1.5;
            }
        }

        private double EnergymWh
        {
            get { return CapacitymAh * PackVoltage(Battery) * UsableCapacity; }
        }

        /// <summary>
        /// Energy, in mWh, that an hour of recording takes above the standing draw.
        /// </summary>
        private double RecordingHourmWh
        {
            get
            {
                double sectors = RecordingSectorsPerSec * RecordingRate * 3600;
                return RecordingPowermW - StandbyPowermW + sectors * RecordingPowermW * EquivelantUsPerSector / 1e6 / 3600;
            }
        }

        public double EstimateDays()
        {
            return EnergymWh / (StandbyPowermW * 24 + RecordingHourmWh * RecordingHours);
        }

        /// <summary>
        /// Hours a day that can be recorded for the batteries to last the given days; 0 if even the
        /// standing draw outlasts them.
        /// </summary>
        public double CalculateHoursPerDay(int days)
        {
            return Math.Max(0, (EnergymWh / days - StandbyPowermW * 24) / RecordingHourmWh);
        }
    }
}
