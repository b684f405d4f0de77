using System.IO;

namespace GalveRen
{
    /// <summary>
    /// Writes numbers to a stream low byte first.
    /// </summary>
    class LittleEndianWriter
    {
        private Stream stream;

        public LittleEndianWriter(Stream s)
        {
            stream = s;
        }

        public void Write(byte value)
        {
            stream.WriteByte(value);
        }

        public void Write(ushort value)
        {
            Write((byte)value);
            Write((byte)(value >> 8));
        }

        public void Write(uint value)
        {
            Write((ushort)value);
            Write((ushort)(value >> 16));
        }

        /// <summary>
        /// Writes the same byte count times.
        /// </summary>
        public void Write(byte value, int count)
        {
            for (int i = 0; i < count; i++)
                Write(value);
        }

        public void Flush()
        {
            stream.Flush();
        }
    }
}
