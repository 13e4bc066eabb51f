namespace HuaweiUpdateExtractor.Core
{
    /// <summary>
    /// CRC-16/X-25 (reflected polynomial 0x8408, start 0xFFFF, final xor 0xFFFF), the checksum of
    /// the package's headers and data blocks.
    /// </summary>
    public static class Crc16
    {
        private static readonly ushort[] Table = CreateTable();

        private static ushort[] CreateTable()
        {
            var table = new ushort[256];

            for (int i = 0; i < table.Length; i++)
            {
                int crc = i;

                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0x8408 : crc >> 1;

                table[i] = (ushort)crc;
            }

            return table;
        }

        public static ushort Compute(byte[] data, int offset, int count)
        {
            int crc = 0xFFFF;

            for (int i = offset; i < offset + count; i++)
                crc = (crc >> 8) ^ Table[(crc ^ data[i]) & 0xFF];

            return (ushort)(crc ^ 0xFFFF);
        }
    }
}
