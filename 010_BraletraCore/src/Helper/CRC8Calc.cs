namespace Braletra.Core.Helper
{
    /// <summary>
    /// generator polynomials of the CRC-8 calculation
    /// </summary>
    public enum CRC8_POLY : byte
    {
        /// <summary>
        /// x^8 + x^7 + x^6 + x^4 + x^2 + 1
        /// </summary>
        HEX_D5 = 0xD5
    }

    /// <summary>
    /// table driven CRC-8 (MSB first, initial value 0, no final xor)
    /// </summary>
    public class CRC8Calc
    {
        private readonly byte[] _table = new byte[256];

        public CRC8Calc(CRC8_POLY polynomial)
        {
            for (int i = 0; i < 256; i++)
            {
                int crc = i;
                for (int bit = 0; bit < 8; bit++)
                {
                    if ((crc & 0x80) != 0)
                        crc = (crc << 1) ^ (byte)polynomial;
                    else
                        crc <<= 1;
                }
                _table[i] = (byte)crc;
            }
        }

        /// <summary>
        /// calculates the checksum of the given bytes
        /// </summary>
        public byte Checksum(params byte[] data)
        {
            byte crc = 0;
            if (data != null)
            {
                foreach (byte b in data)
                {
                    crc = _table[crc ^ b];
                }
            }
            return crc;
        }
    }
}
