/*
 * Checks that GTModule builds the exact command bytes and page sizes that the GT-Clone jobs depend
 * on, and that its rules for part numbers, rotation, resolution and clamping hold.
 * GTModuleJobTests works on one module for an 800x480 part, with its facts in the order of the
 * jobs: status query, read, erase and write. GTModuleRuleTests builds its own modules inside each
 * fact. Every command method returns its bytes and also reports a length through an out parameter,
 * so the tests check the array and the length separately.
 */
using JaltaNex;
using Xunit;

namespace JaltaNex.Tests
{
    /// <summary>
    /// The bytes that each of GT-Clone's jobs sends, built through GTModule as MainWindow makes it.
    /// </summary>
    public class GTModuleJobTests
    {
        /// <summary>
        /// xUnit creates a new instance of the class for each fact, so no fact sees changes another
        /// fact makes to this module.
        /// </summary>
        private readonly GTModule GT = new GTModule("GT800X480A-C903PA", 0);

        [Fact]
        public void StatusQuery_SwitchesTouchReportOffAndSelectsEachStatus()
        {
            int len;
            // The length is checked apart from the array because the callers take it from the out
            // parameter; here it matches the four bytes.
            Assert.Equal(new byte[] { 0x1F, 0x50, 0x20, 0x00 }, GT.TouchPanelDataTransmitOnOff(GTModule.touchPanelDataTransmit.off, out len));
            Assert.Equal(4, len);
            Assert.Equal(new byte[] { 0x1F, 0x28, 0x65, 0x40, 0x30 }, GT.DisplayStatusSend(GTModule.DisplayStatusSendSelection.ProductType, out len));
            Assert.Equal(5, len);
        }

        [Fact]
        public void ReadMemory_RequestsPagesMacroBlocksSwitchesAndChecksum()
        {
            int len;
            // Last FROM2 page that Read Memory asks for: 2007 * 131072 = 0x0FAE0000, so the
            // type byte is 0x10 + 0x0F and only the low 24 address bits follow.
            Assert.Equal(new byte[] { 0x1F, 0x28, 0x65, 0x28, 0x00, 0x00, 0x02, 0x1F, 0x00, 0x00, 0xAE },
                GT.GPMemSend(GT.FROM2_PageSize, GTModule.GPMemType.GPFrom2, 2007 * GT.FROM2_PageSize, out len));
            Assert.Equal(11, len);
            // GPROM page 15: 15 * 4096 = 0xF000.
            Assert.Equal(new byte[] { 0x1F, 0x28, 0x65, 0x28, 0x00, 0x10, 0x00, 0x31, 0x00, 0xF0, 0x00 },
                GT.GPMemSend(GT.GPFROM_PageSize, GTModule.GPMemType.GPFrom, 15 * GT.GPFROM_PageSize, out len));

            // Macro blocks 4 and 5 are both 48 bytes long.
            int len4, len5;
            byte[] block4 = GT.sfReeadBlock4(out len4);
            byte[] block5 = GT.sfReeadBlock5(out len5);
            Assert.Equal(48, len4);
            Assert.Equal(48, len5);
            // Positions 20 and 37 are skipped because they hold the block numbers; every other
            // byte must match in both blocks.
            for (int i = 0; i < 48; i++)
            {
                if (i != 20 && i != 37) Assert.Equal(block4[i], block5[i]);
            }
            Assert.Equal(new byte[] { 0x04, 0x05 }, new[] { block4[20], block4[37] });
            Assert.Equal(new byte[] { 0x05, 0x06 }, new[] { block5[20], block5[37] });

            // The switch number 63 appears as 0x3F after the four-byte prefix.
            Assert.Equal(new byte[] { 0x1F, 0x28, 0x65, 0x04, 0x3F }, GT.memorySwDataSend(63, out len));
            // The sum over 2008 * 131072 = 0x0FB00000 bytes from address 0, both big-endian.
            Assert.Equal(new byte[] { 0x1F, 0x28, 0x65, 0x40, 0x21, 0x00, 0x00, 0x00, 0x00, 0x00, 0x0F, 0xB0, 0x00, 0x00 },
                GT.GetFROM2Sum(0, 2008 * GT.FROM2_PageSize, out len));
            Assert.Equal(14, len);
        }

        [Fact]
        public void EraseMemory_StoresOneByteAndClearsMacrosInSetupMode()
        {
            int len;
            // Last FROM2 page that Erase Memory writes: 1791 * 131072 = 0x0DFE0000.
            Assert.Equal(new byte[] { 0x1F, 0x28, 0x65, 0x18, 0x01, 0x00, 0x00, 0x1D, 0x00, 0x00, 0xFE },
                GT.GPMemStoreHeader(1, GTModule.GPMemType.GPFrom2, (GT.FROM2_NumberOfPageForNormalUse - 1) * GT.FROM2_PageSize, out len));
            Assert.Equal(11, len);
            // Entering and leaving setup mode sends the ASCII words IN and OUT after the prefix,
            // and OUT ends with a zero byte.
            Assert.Equal(new byte[] { 0x1F, 0x28, 0x65, 0x01, (byte)'I', (byte)'N' }, GT.userSetupModeIn(out len));
            Assert.Equal(6, len);
            Assert.Equal(new byte[] { 0x1F, 0x28, 0x65, 0x02, (byte)'O', (byte)'U', (byte)'T', 0x00 }, GT.userSetupModeOut(out len));
            Assert.Equal(8, len);
            // For macro 8 with size 0, the size bytes and both trailing bytes are all zero.
            Assert.Equal(new byte[] { 0x1F, 0x28, 0x65, 0x12, 0x08, 0x00, 0x00, 0x00, 0x00 }, GT.FromMacroDefineHeader(8, 0, 0, 0, out len));
            Assert.Equal(9, len);
        }

        [Fact]
        public void WriteMemory_StoresFullPagesMacrosAndSwitches()
        {
            int len;
            // FROM2 page 128 starts at 0x01000000: bit 24 goes into the type byte.
            Assert.Equal(new byte[] { 0x1F, 0x28, 0x65, 0x18, 0x00, 0x00, 0x02, 0x11, 0x00, 0x00, 0x00 },
                GT.GPMemStoreHeader(GT.FROM2_PageSize, GTModule.GPMemType.GPFrom2, 128 * GT.FROM2_PageSize, out len));
            // A macro of 528 = 0x0210 bytes, sent low byte first.
            Assert.Equal(new byte[] { 0x1F, 0x28, 0x65, 0x12, 0x02, 0x10, 0x02, 0x12, 0x34 }, GT.FromMacroDefineHeader(2, 528, 0x12, 0x34, out len));
            // The switch number 5 comes first and the value 0xA5 follows it.
            Assert.Equal(new byte[] { 0x1F, 0x28, 0x65, 0x03, 0x05, 0xA5 }, GT.memorySwSetting(5, 0xA5, out len));
            Assert.Equal(6, len);
        }

        [Fact]
        public void PartSetup_GivesTheSizesTheBackupFileRestsOn()
        {
            Assert.Equal(800, GT.X);
            Assert.Equal(480, GT.Y);
            Assert.Equal(16, GT.colorDepth);
            Assert.Equal(131072, GT.FROM2_PageSize);
            Assert.Equal(4096, GT.GPFROM_PageSize);
            // 1792 pages of 131072 bytes is 0x0E000000 bytes, the area that Erase Memory covers.
            Assert.Equal(1792, GT.FROM2_NumberOfPageForNormalUse);
            Assert.Equal(16, GT.GPFROM_NumberOfPageForNormalUse);
            Assert.Equal(GT.FROM2_NumberOfPageForNormalUse * GT.FROM2_PageSize, GT.Capacity_FROM2);
            Assert.Equal(GT.Capacity_FROM2, GT.FROM2Capacity);
            // GPROM follows 2008 FROM2 pages in the file, and the macros follow GPROM.
            Assert.Equal(0x0fb10000, 2008 * GT.FROM2_PageSize + GT.GPFROM_NumberOfPageForNormalUse * GT.GPFROM_PageSize);
        }
    }

    public class GTModuleRuleTests
    {
        [Fact]
        public void PartNumber_ParsesGenericSizeThenSizeCodeThenExactPart()
        {
            // A generic part number is parsed as GT followed by width X height.
            GTModule generic = new GTModule("GT1024X768", 0);
            Assert.Equal(1024, generic.X);
            Assert.Equal(768, generic.Y);
            // Unknown part: capacities and depth keep their defaults.
            Assert.Equal(0, generic.FROM2_PageSize);
            Assert.Equal(0, generic.colorDepth);

            // The size code XG gives 1024x768.
            GTModule sizeCode = new GTModule("GTXG123", 0);
            Assert.Equal(1024, sizeCode.X);
            Assert.Equal(768, sizeCode.Y);

            // A lower-case part number still matches its exact part.
            GTModule exact = new GTModule("gtwv050c3a00pa", 0);
            Assert.Equal(800, exact.X);
            Assert.Equal(480, exact.Y);
            Assert.Equal(16, exact.GPFROM_NumberOfPageForNormalUse);

            // A part number too short to parse keeps the default size of 800x480.
            GTModule tooShort = new GTModule("G", 0);
            Assert.Equal(800, tooShort.X);
            Assert.Equal(480, tooShort.Y);
        }

        [Fact]
        public void Rotation_SwapsXAndY()
        {
            GTModule gt = new GTModule("GT800X480A-C903PA", 0);
            // Setting the rotation to 90 degrees swaps the two sides that X and Y report.
            gt.rotation = GTModule.rotationAngle.R90;
            Assert.Equal(480, gt.X);
            Assert.Equal(800, gt.Y);
            // A width set while rotated ends up as Y once the rotation goes back to R0, and
            // getResolution(null) then gives 800X272.
            gt.X = 272;
            gt.rotation = GTModule.rotationAngle.R0;
            Assert.Equal(272, gt.Y);
            Assert.Equal("800X272", gt.getResolution(null));
        }

        [Fact]
        public void SetResolution_ParsesSizeAndSetsDepthOnlyFor800X480()
        {
            GTModule gt = new GTModule("GT800X480A-C903PA", 0);
            // Any size other than 800X480 sets the depth to 24.
            gt.setResolution("1024X768");
            Assert.Equal(1024, gt.X);
            Assert.Equal(768, gt.Y);
            Assert.Equal(24, gt.colorDepth);
            gt.setResolution("800X480");
            Assert.Equal(16, gt.colorDepth);
            // A string with no size leaves X at 800, but the depth still becomes 24.
            gt.setResolution("none");
            Assert.Equal(800, gt.X);
            Assert.Equal(24, gt.colorDepth);
        }

        [Fact]
        public void Commands_ClampAndTruncateAsStated()
        {
            GTModule gt = new GTModule("GT800X480A-C903PA", 0);
            int len;
            // Byte 4 holds the scan period: 3 is raised to 5, and 300 is capped at 254.
            Assert.Equal(5, gt.touchScanPeriodSettingAtPowerSavingMode(3, out len)[4]);
            Assert.Equal(254, gt.touchScanPeriodSettingAtPowerSavingMode(300, out len)[4]);
            // Channel 5 comes out as 1 in byte 3.
            Assert.Equal(1, gt.TouchPanelChannelSelect(5, out len)[3]);
            // Defining user window 0 yields no bytes and a length of 0.
            Assert.Empty(gt.defineUserWindow(0, GTModule.userWindowDefineCancell.define, 1, 2, 3, 4, out len));
            Assert.Equal(0, len);
            // GPROM drops address bits above 23 instead of folding them into the type byte.
            Assert.Equal(new byte[] { 0x31, 0x00, 0x00, 0x00 }, gt.GPMemSend(1, GTModule.GPMemType.GPFrom, 0x01000000, out len)[7..]);
        }

        [Fact]
        public void RealtimeBitImage_FormatFollowsColourDepth()
        {
            int len;
            // Byte 8 is 0x90 for the 16-bit part. It is 0x98 both for the 480x272 part and for the
            // generic part, whose depth stays 0.
            Assert.Equal(0x90, new GTModule("GT800X480A-C903PA", 0).RealtimeBitImageDsiplay(800, 480, out len)[8]);
            Assert.Equal(0x98, new GTModule("GT480X272C-C900", 0).RealtimeBitImageDsiplay(480, 272, out len)[8]);
            Assert.Equal(0x98, new GTModule("GT1024X768", 0).RealtimeBitImageDsiplay(1024, 768, out len)[8]);
        }

        [Fact]
        public void ImageFormat_MapsEachNameToItsOwnValue()
        {
            GTModule gt = new GTModule("GT800X480A-C903PA", 0);
            // Each known name maps to the value of the same name, and an unknown name gives
            // UseDefalt.
            Assert.Equal(GTModule.imageFormat.Color6bitPackedDither, gt.getImageFormat("Color6bitPackedDither"));
            Assert.Equal(GTModule.imageFormat.Color12bitPackedDither, gt.getImageFormat("Color12bitPackedDither"));
            Assert.Equal(GTModule.imageFormat.UseDefalt, gt.getImageFormat("unknown"));
        }
    }
}
