/*
 * Declares the enumerations that the module's command builders cast into command bytes and that
 * drive the X/Y swapping.
 */
namespace JaltaNex
{
    public partial class GTModule
    {
        #region ... select memory area ...
        /// <summary>
        /// Added to the top address bits by the bit-image display builders, so FROM2 (0x10) leaves
        /// its low bits free for address bits 24 and up.
        /// </summary>
        public enum memory
        {
            RAM=0,
            FROM1=1,
            DisplayMemory=2,
            FROM2=0x10
        }
        #endregion

        #region <> memory type <>
        public enum memoryType {VRAM=0,ImageRam=1,FROM1=2,FROM2=3,GPRAM=4,GPROM=5,PMacroRam=6,PMacroRom=7}
        #endregion

        #region // image format // !!
        /// <summary>
        /// Entries above 0xFF add 0x100 for the Packed entries and 0x200 for the Dither entries;
        /// the builders cast fmt to a byte, which keeps only the low eight bits.
        /// </summary>
        public enum imageFormat
        {
            UseDefalt=0x00,
            NativeFormat=0x01,
            Monochrome=0x81,
            MonochromeDither=0x281,
            Color6bit=0x86,		// 4:4:4 
            Color12Bit=0x8c,		// 5:3:4
            Color16=0x90,		// 5:6:5
            Color16HS=0x91,		// 5:5:5:1
            Color24=0x98,		// 8:8:8
            BMPFileFormat=0xF0,

            MonochromePacked=0x181,
            MonochromePackedDither=0x381,
            Color6bitPacked=0x186,
            Color12bitPacked=0x18C,
            Color24Packed=0x198,

            Color6bitDither=0x286,
            Color12BitDither=0x28C,
            Color16Dither=0x290,
            Color16HSDither=0x291,
            Color6bitPackedDither=0x386,
            Color12bitPackedDither=0x38C,
        }
        #endregion

        #region >> GP memory area definition <<
        /// <summary>
        /// GPFrom2 (0x10) is the only value the GP memory builders merge with address bits 24-27.
        /// </summary>
        public enum GPMemType
        {
            GPRam=0x30,
            GPFrom=0x31,
            GPFrom2=0x10
        }
        #endregion

        #region ... macro code ...
        /// <summary>
        /// Cast to one byte by MacroExecution.
        /// </summary>
        public enum macroCode
        {
            macroRam=0,
            macroFrom1=1,
            macroFrom2=2,
            macroFrom3=3,
            macroFrom4=4,
            pmacroRam=0x80,
            pmacroFrom1=0x81,
            pmacroFrom2=0x82,
            pmacroFrom3=0x83,
            pmacroFrom4=0x84
        }
        #endregion

        #region ... rotation angle ...
        /// <summary>
        /// R90 and R270 make the X and Y properties swap their backing fields.
        /// </summary>
        public enum rotationAngle
        {
            R0=0,
            R90=1,
            R180=2,
            R270=3
        }
        #endregion

        #region ... write mixture display mode ...
        /// <summary>
        /// Cast to the third byte by writeMixtureDisplayModeSet.
        /// </summary>
        public enum writeMixtureDisplayMode
        {
            normalWrite=0x10,
            thruWrite=0x11
        }
        #endregion

        /// <summary>
        /// Wake-up method codes with the numeric values shown.
        /// </summary>
        internal enum powerSvingWakeUpMethod
        {
            touch=1,
            GPIO15_LOW=0x10,
            GPIO15_HIGH=0x30,
            GPIO15_FALLING=0x50,
            GPIO_RISING=0x70,
        }
    }
}
