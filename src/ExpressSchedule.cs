using System;
using System.Collections.Generic;
using System.IO;

namespace GalveRen
{
    /// <summary>
    /// The schedule file for the SD card (DATA.DAT): the default table in sector 0, then one
    /// 512-byte sector per night in date order.
    /// </summary>
    class ExpressSchedule
    {
        private SortedDictionary<DateTime, ExpressSamplingTable> nights = new SortedDictionary<DateTime, ExpressSamplingTable>();

        public ExpressSchedule()
        {
            DefaultTable = new ExpressNightTable();
        }

        /// <summary>
        /// Used on nights the schedule does not name; its timezone, time penalty and maximum
        /// sectors go to every night.
        /// </summary>
        public ExpressNightTable DefaultTable { get; private set; }

        public uint FreeSectorsPerNight { get; set; }

        public void SetNight(DateTime date, ExpressSamplingTable table)
        {
            nights[date.Date] = table;
        }

        public void ToFile(Stream s)
        {
            uint sector = 0;
            DefaultTable.Sector = sector++;
            DefaultTable.FreeSectors = FreeSectorsPerNight;
            DefaultTable.ToFile(s);

            foreach (var night in nights)
            {
                ExpressNightTable table = new ExpressNightTable(night.Value);
                table.Sector = sector++;
                table.Date = night.Key;
                table.TimezoneMins = DefaultTable.TimezoneMins;
                table.FreeSectors = FreeSectorsPerNight;
                table.TimePenaltyUs = DefaultTable.TimePenaltyUs;
                table.MaxSectors = DefaultTable.MaxSectors;
                table.ToFile(s);
            }
        }
    }
}
