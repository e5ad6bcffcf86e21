using System.Text;
using Braletra.Core.Helper;
using Lannotor.Core.Encoding;
using Xunit;

namespace Braletra.Tests
{
    public class ChecksumTests
    {
        [Fact]
        public void Crc8_D5_OfTheStandardCheckString()
        {
            Assert.Equal(0xBC, new CRC8Calc(CRC8_POLY.HEX_D5).Checksum(Encoding.ASCII.GetBytes("123456789")));
        }

        [Fact]
        public void PinChecksum_WrittenIsReadBack_AndAnotherPinFails()
        {
            // DataExchanger writes digits + CRC in the PIN block, SerialCom checks the CRC on read
            byte[] pin = { 1, 2, 3, 4 };
            byte written = new CRC8Calc(CRC8_POLY.HEX_D5).Checksum(pin);

            Assert.Equal(0x75, written);
            Assert.Equal(written, new CRC8Calc(CRC8_POLY.HEX_D5).Checksum(1, 2, 3, 4));
            Assert.NotEqual(written, new CRC8Calc(CRC8_POLY.HEX_D5).Checksum(1, 2, 4, 3));
        }

        [Fact]
        public void FrameChecksum_OfTheIdentificationRequest()
        {
            // identification "8tCa": 07 80 00 00 38 74 43 61, checksum byte D7
            byte[] frame = { 0x07, 0x80, 0x00, 0x00, 0x38, 0x74, 0x43, 0x61, 0x0D };
            Assert.Equal(0xD7, ByteEncoder.SimpleCheck(frame, 8));
        }

        [Fact]
        public void Crc8General_OfTheStandardCheckString()
        {
            // the reflected CRC-8 with polynomial 0x31 (0x8C) gives A1 for "123456789"
            Assert.Equal(0xA1, ByteEncoder.Crc8General(Encoding.ASCII.GetBytes("123456789")));
        }
    }
}
