/*
 * Computes one-byte checks over the first n bytes of an array, where each one-argument overload
 * covers the whole array. SimpleCheck adds the bytes, and Crc8General runs a CRC-8 that starts at
 * zero, shifts right, feeds back 0x8C and takes each byte lowest bit first.
 */
using System;
using System.Text;

namespace Lannotor.Core.Encoding
{
    public class ByteEncoder
    {
        public static byte SimpleCheck(byte[] input)
        {
            return SimpleCheck(input, input.Length);
        }

        public static byte SimpleCheck(byte[] input, int numberOfBytes2Check)
        {
            // The byte sum wraps modulo 256, so 200 + 100 gives 44.
            byte checksum = 0;
            for(int i = 0; i < numberOfBytes2Check; i++)
            {
                checksum += input[i];
            }
            return checksum;
        }

        public static byte Crc8General(byte[] input)
        {
            return Crc8General(input, input.Length);
        }

        public static byte Crc8General(byte[] input, int bytes2Check)
        {
            int crc = 0;
            crc = 0x00;
            byte extract = 0x00;
            if (bytes2Check > input.Length)
            {
                throw new InvalidOperationException("Bytes to check must NEVER be greater then the size of the array!");
            }
            for (int i=0;i<bytes2Check;i++)
            {
                extract=input[i];
                for (int bit=8;bit>0;bit--)
                {
                    // When the lowest data bit differs from the lowest CRC bit, the CRC takes the
                    // 0x8C feedback after it is shifted.
                    int lowBit=((0x01 & (extract ^crc))); //0 or 1
                    crc = ((crc/2) & 0xFF);
                    if (lowBit != 0)
                    {
                        crc^=0x8C;
                    }
                    // The next bit of the byte comes next, lowest first.
                    extract = (byte)(extract >> 1);
                }
            }
            // Traced through the loops, the single byte 0x01 gives 0x5E.
            return (byte)crc;
        }
    }
}
