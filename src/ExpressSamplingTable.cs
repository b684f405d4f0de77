using System;
using System.IO;

namespace GalveRen
{
    /// <summary>
    /// A day's recording windows: 144 ten-minute slots from midnight, each holding the recording
    /// rate in seconds recorded per five minutes (0, off, to 300, always). Written as 144 ushorts,
    /// 288 bytes.
    /// </summary>
    class ExpressSamplingTable
    {
        public const int SLOT_MINUTES = 10;
        public const int SLOTS = 24 * 60 / SLOT_MINUTES;
        public const uint MAX_RATE = 300;

        private ushort[] slots = new ushort[SLOTS];

        /// <summary>
        /// Records from start to end at rate, each rounded to the nearest slot; an end before the
        /// start runs past midnight, so 18:00 to 06:00 covers twelve hours.
        /// </summary>
        public void SetRecordingTime(TimeSpan start, TimeSpan end, uint rate)
        {
            int first = slot(start);
            int last = slot(end);
            for (int i = first; i != last; i = (i + 1) % SLOTS)
                slots[i] = (ushort)Math.Min(rate, MAX_RATE);
        }

        private static int slot(TimeSpan time)
        {
            int s = (int)Math.Round(time.TotalMinutes / SLOT_MINUTES) % SLOTS;
            return s < 0 ? s + SLOTS : s;
        }

        /// <summary>
        /// Seconds recorded in a day.
        /// </summary>
        public uint TotalSeconds()
        {
            uint total = 0;
            foreach (ushort rate in slots)
                total += (uint)(SLOT_MINUTES * 60 * rate / MAX_RATE);
            return total;
        }

        public void CopyTo(ExpressSamplingTable table)
        {
            slots.CopyTo(table.slots, 0);
        }

        public virtual void ToFile(Stream s)
        {
            LittleEndianWriter writer = new LittleEndianWriter(s);
            foreach (ushort rate in slots)
                writer.Write(rate);
            writer.Flush();
        }
    }
}
