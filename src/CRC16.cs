namespace GalveRen
{
    /// <summary>
    /// CRC-16/CCITT-FALSE: polynomial 0x1021, initial value 0xFFFF, no reflection, no final XOR.
    /// Its check value, the CRC of the ASCII string "123456789", is 0x29B1.
    /// </summary>
    class CRC16
    {
        private const ushort POLYNOMIAL = 0x1021;
        private const ushort INITIAL = 0xFFFF;

        public ushort Value { get; private set; }

        public CRC16()
        {
            Value = INITIAL;
        }

        public void Update(byte[] data)
        {
            Update(data, 0, data.Length);
        }

        public void Update(byte[] data, int offset, int count)
        {
            ushort crc = Value;
            for (int i = offset; i < offset + count; i++)
            {
                crc ^= (ushort)(data[i] << 8);
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ POLYNOMIAL) : (ushort)(crc << 1);
            }
            Value = crc;
        }
    }
}
