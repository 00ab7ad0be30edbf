/*
 * Exercises the main form's board operations: each test gets a fresh RppMainForm connected in the
 * constructor and disconnected and disposed after. Pattern builds repeatable data, and Read
 * fetches it back through READ, so most tests write, read and compare. The assertions fix the
 * flash layout as 32 sectors of 0x10000 bytes, and the uploads at 0x90000 and above stay at or
 * past user sector 8. The tests cover loading specs from the PBS file, plain and safe uploads,
 * sector erase, the terminal round trip and sector address arithmetic.
 */
namespace USBTransfer.Tests
{
    using System;
    using System.IO;
    using Xunit;
    
    
    /// <summary>
    /// The main form's board operations, against the board stand-in and PBS_files\Board1.pbs in the working folder.
    /// </summary>
    public class PrototypingBoardTests : IDisposable
    {
        
        /// <summary>
        /// xUnit makes a new class instance per test, so every test starts from a newly connected
        /// form.
        /// </summary>
        private readonly RppMainForm pbm = new RppMainForm();
        
        public PrototypingBoardTests()
        {
            Assert.True(pbm.connect());
        }
        
        public void Dispose()
        {
            pbm.disconnect();
            pbm.Dispose();
        }
        
        /// <summary>
        /// Byte i is i*7+seed cut to a byte, so it wraps: with seed 1, i=37 gives 260, stored as 4.
        /// Different seeds let a test tell old data from new.
        /// </summary>
        private static byte[] Pattern(int count, int seed)
        {
            byte[] data = new byte[count];
            for (int i = 0; i < count; ++i)
            {
                data[i] = (byte)(i * 7 + seed);
            }
            return data;
        }
        
        private byte[] Read(uint realSA, int count)
        {
            byte[] data = new byte[count];
            // READ takes an inclusive end address: Read(0x9000E, 2) asks for 0x9000E through
            // 0x9000F.
            Assert.True(pbm.READ(realSA, realSA + (uint)count - 1, data));
            return data;
        }
        
        [Fact]
        public void StartLoadsTheBoardSpecs()
        {
            Assert.True(pbm.PBSpecsAreLoaded);
            Assert.Equal("Xilinx Spartan-3 XC3S400", pbm.PB_FPGA);
            Assert.Equal(32, pbm.PB_sectorsSAs.Length);
            Assert.Equal(8u, pbm.PB_userFirstSector);
            Assert.Equal(new uint[] { 0x180000, 0x1C0000 }, pbm.PB_altBitstreamsSAs);
        }
        
        [Fact]
        public void StartWithoutTheBoardsPBSFileLeavesTheSpecsUnloaded()
        {
            // The fixture form was built before the move, so only the form made below sees the
            // file missing. Tests run one at a time, so no other test sees it gone.
            File.Move("PBS_files/Board1.pbs", "PBS_files/Board1.pbs.aside");
            try
            {
                using (RppMainForm uninstalled = new RppMainForm())
                {
                    Assert.False(uninstalled.PBSpecsAreLoaded);
                }
            }
            finally
            {
                // Restored in finally so a failed assertion cannot leave the file aside for later
                // tests.
                File.Move("PBS_files/Board1.pbs.aside", "PBS_files/Board1.pbs");
            }
        }
        
        [Fact]
        public void BitstreamUploadSpansSectorsAndReadsBack()
        {
            // The full bitstream size is used so the write crosses sector boundaries.
            byte[] bitstream = Pattern((int)pbm.PB_bitstreamSize, 1);
            
            Assert.True(pbm.UPLOAD(bitstream, bitstream.Length, pbm.PB_userBitstreamSA, true));
            
            Assert.Equal(bitstream, Read(pbm.PB_userBitstreamSA, bitstream.Length));
        }
        
        [Fact]
        public void UploadErasesTheRestOfItsSectors()
        {
            Assert.True(pbm.UPLOAD(Pattern(0x20, 2), 0x20, 0x90000, false));
            byte[] file = Pattern(0x10, 3);
            
            // This write lands in sector 9, the same sector as the first upload. The FF bytes
            // expected at 0x9000E and 0x90020 show that UPLOAD erased the whole sector before
            // writing, wiping the earlier data on both sides.
            Assert.True(pbm.UPLOAD(file, file.Length, 0x90010, false));
            
            Assert.Equal(new byte[] { 0xFF, 0xFF }, Read(0x9000E, 2));
            Assert.Equal(file, Read(0x90010, file.Length));
            Assert.Equal(new byte[] { 0xFF, 0xFF }, Read(0x90020, 2));
        }
        
        [Fact]
        public void SafeUploadKeepsTheBytesAroundWhatItWrites()
        {
            byte[] old = Pattern(0x20000, 4);
            Assert.True(pbm.UPLOAD(old, old.Length, 0xA0000, false));
            byte[] file = Pattern(0x20, 5);
            
            // The 0x20 bytes at 0xAFFF0 end at 0xB0010 and so straddle sectors 10 and 11. The
            // expected image is the old data with only offsets 0xFFF0 to 0x1000F replaced.
            Assert.True(pbm.SAFE_UPLOAD(file, file.Length, 0xAFFF0));
            
            byte[] expected = (byte[])old.Clone();
            Array.Copy(file, 0, expected, 0xFFF0, file.Length);
            Assert.Equal(expected, Read(0xA0000, expected.Length));
        }
        
        [Fact]
        public void EraseSectorSetsOnlyThatSectorToFF()
        {
            byte[] data = Pattern(0x30000, 6);
            Assert.True(pbm.UPLOAD(data, data.Length, 0xC0000, false));
            
            // 0xD0000 lies in sector 13, the middle of the three sectors written from 0xC0000.
            Assert.True(pbm.ERASE_SECTOR(pbm.noOfSectorWithAddress(0xD0000)));
            
            byte[] read = Read(0xC0000, data.Length);
            for (int i = 0; i < data.Length; ++i)
            {
                // Offsets 0x10000 to 0x1FFFF map to 0xD0000 to 0xDFFFF, the erased sector. The
                // bytes on either side must keep their pattern.
                Assert.Equal((i >= 0x10000 && i < 0x20000) ? (byte)0xFF : data[i], read[i]);
            }
        }
        
        [Fact]
        public void TerminalBytesComeBackFromTheDesign()
        {
            // A zero byte and a high-bit byte are included so the round trip is checked beyond
            // plain text.
            byte[] sent = new byte[] { 0x48, 0x69, 0x00, 0xA5 };
            pbm.SEND_BYTES(sent, sent.Length);
            
            byte[] received = new byte[sent.Length];
            Assert.True(pbm.RECEIVE_BYTES(received, 0, received.Length));
            Assert.Equal(sent, received);
        }
        
        [Fact]
        public void SectorNumbersAndAddressesAtTheEdges()
        {
            Assert.Equal(0, pbm.noOfSectorWithAddress(0));
            Assert.Equal(0, pbm.noOfSectorWithAddress(0xFFFF));
            Assert.Equal(1, pbm.noOfSectorWithAddress(0x10000));
            // The last address, flash size minus one, falls in sector 31, the last of the 32
            // loaded sectors.
            Assert.Equal(31, pbm.noOfSectorWithAddress(pbm.PB_flashSize - 1));
            Assert.Equal(0x10000u, pbm.startingAddress(1));
            Assert.Equal(0xFFFFu, pbm.endingAddress(0));
            Assert.Equal(pbm.PB_flashSize - 1, pbm.endingAddress(31));
        }
    }
}
