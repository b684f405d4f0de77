/*
 * Serializes a night sampling table as a little-endian header of date, timezone and sector fields,
 * followed by the base table's output and a trailing fill.
 */
using System;
using System.IO;

namespace GalveRen
{
	class ExpressNightTable : ExpressSamplingTable
	{
		public DateTime Date { get; set; }
		public uint TimePenaltyUs { get; set; }
		public uint FreeSectors { get; set; }
		public uint MaxSectors { get; set; }
		public uint Sector { get; set; }
		/// <summary>
		/// Minutes east of UTC, e.g. 570 for +9:30.
		/// </summary>
		public short TimezoneMins { get; set; }

		public ExpressNightTable() { }

		public ExpressNightTable(ExpressSamplingTable copy)
		{
			copy.CopyTo(this);
		}

		public override void ToFile(Stream s)
		{
			LittleEndianWriter writer = new LittleEndianWriter(s);
			writer.Write((byte)240);
			writer.Write(Sector);
			writer.Write((byte)255, 10);
			writer.Write((byte)250);
			writer.Write((byte)10);
			writer.Write((byte)255);
			// A negative offset is stored in two's complement, so -300 becomes 65236.
			writer.Write((ushort)TimezoneMins);
			writer.Write((byte)255, 44);
			// Whole days since 1 January 2000, truncated, so 3 January 2000 at noon gives 2.
			writer.Write((uint)Date.Subtract(new DateTime(2000, 1, 1)).TotalDays);
			// Shifts DayOfWeek so Sunday is written as 1 and Saturday as 7.
			writer.Write((uint)Date.DayOfWeek + 1);
			writer.Write((byte)Date.Day);
			writer.Write((byte)Date.Month);
			writer.Write((ushort)Date.Year);
			writer.Write((uint)1);
			writer.Write(FreeSectors);
			writer.Write(TimePenaltyUs);
			writer.Write(this.TotalSeconds());
			writer.Write(MaxSectors);

			// The base table's data follows the header fields.
			base.ToFile(s);

			writer.Write((byte)255, 128);
			writer.Flush();
		}
	}
}
