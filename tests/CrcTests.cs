/*
 * Pins GetCRC16 results: the second argument leaves that many leading characters out, so a
 * command's three-letter prefix is skipped, and skipping all of it yields 0xFFFF.
 */
using ComCommunicator;
using Xunit;

namespace Tests
{
    public class CrcTests
    {
        [Fact]
        public void OutgoingFrameSkipsPrefixIncomingCoversAll()
        {
            Assert.Equal("07791", CheckSumCalculator.GetCRC16("SETx", 3).ToString("00000"));
            Assert.Equal(62406, CheckSumCalculator.GetCRC16("DONE!", 0));
            Assert.Equal(0xFFFF, CheckSumCalculator.GetCRC16("SET", 3));
        }
    }
}
