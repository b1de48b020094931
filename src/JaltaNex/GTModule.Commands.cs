/*
 * Holds the configuration of one graphic display module and builds the byte sequences for its
 * command set. The constructor and setName both run setParameters, which takes the resolution from
 * the part-number string, overrides it by the two-letter code after the first two characters, and
 * then, for a few exact part numbers, fills memory capacities, page sizes, pixel pitch, colour
 * format and Name. The resolution is stored in _X and _Y but read and written through X and Y,
 * which swap the two when rotation is R90 or R270. Each builder method returns a new byte array
 * and reports its length through its out parameter. Of the builders, only RealtimeBitImageDsiplay
 * reads instance state (colorDepth); most multi-byte fields are written low byte first, and
 * GetFROM2Sum writes them high byte first.
 */
using System;

namespace JaltaNex
{
    [System.Serializable]
    public partial class GTModule
    {
        #region parameters

        #region -- usual setup --
        /// <summary>
        /// Runs the same setup as setName, so every field that setParameters derives is filled as
        /// soon as the object exists. rotation still has its default R0 here, so X and Y land
        /// directly in _X and _Y.
        /// </summary>
        public GTModule(string series,uint firmware)
        {
            this.setParameters(series,firmware);
        }
        #endregion

        #region -- processing --
        /// <summary>
        /// Runs in three stages, and each later stage overwrites the earlier: parse width and
        /// height from the digits around the first "X", override by the two-letter code at
        /// characters 2 and 3, then set everything else for an exact part number. A null series
        /// throws at the first StartsWith call, which is outside any try. Fields that the chosen
        /// stage does not touch keep their previous values, so a second call through setName can
        /// leave capacities from an earlier part number in place.
        /// </summary>
        private void setParameters(string series,uint firmware) 
        {
            firmwareVersion=firmware;
            // Power-down support needs both the prefix match (case-sensitive, since series is not
            // upper-cased here) and a firmware number at or above the threshold. Either failing
            // clears the flag, so a later setName call can turn it off.
            if(series.StartsWith("GTWV050C") && firmware>=825111345)
            {
                available_powerDownMode=true;
            }
            else
            {
                available_powerDownMode=false;
            }
            try
            {
                // The defaults are written before anything that can throw, so a failed parse
                // leaves 800x480. If rotation is R90 or R270 these writes go through the swapping
                // setters and land in the opposite backing fields.
                X=800;Y=480;
                // A series shorter than two characters throws here; the catch then leaves _Series
                // at its field default.
                _Series=series.Substring(0,2);
                // Width is the text between index 2 and the first "X". For "GT800X480A..."
                // IndexOf("X") is 5, so Substring(2,3) gives "800". With no "X", IndexOf returns
                // -1, the length becomes -3 and Substring throws, so the 800x480 defaults survive
                // into the override switch.
                X=int.Parse(series.Substring(2,series.IndexOf("X")-2));
                try
                {
                    // Height is first read as four characters after the "X". For "GT800X480A..."
                    // that is "480A", which int.Parse rejects, so the inner catch retries with
                    // three characters and gets 480. A four-digit height such as "1024" parses on
                    // the first try.
                    Y=int.Parse(series.Substring(series.IndexOf("X")+1,4));
                }
                catch
                {
                    // Throws in turn if fewer than three digits follow the "X" or the string ends
                    // early; the outer catch then takes over.
                    Y=int.Parse(series.Substring(series.IndexOf("X")+1,3));
                }
            }
            catch
            {
                // X and Y were already set to 800 and 480 before the try, so these zero checks
                // only act if something reset them to zero. _Series keeps its field default of
                // "GT" unless the Substring succeeded.
                if(_Series=="") {_Series="GT";}
                if(X==0) {X=800;}
                if(Y==0) {Y=480;}
            }
            // exceptional //
            if(series.Length>=4)
            {
                // The override is keyed on upper-cased characters 2 and 3, so it works on part
                // numbers that carry a code rather than digits. Example: "GTWV050C..." fails the
                // parse above, keeps 800x480, and "WV" sets 800x480 again; "GTWQ043C..." gives
                // "WQ", then "WQ0" matches no inner case and falls to 480x272. Unmatched codes
                // leave the parsed values.
                switch(series.ToUpper().Substring(2,2))
                {
                    case "QQ":  // QQ //
                        // Several codes look at a third character to tell variants apart. Under
                        // QQ, WU, UF and UH an unmatched third character leaves X and Y as parsed;
                        // under WQ, HD, WX, FW, SX and WS it falls to a fixed default size
                        // instead.
                        switch(series.ToUpper().Substring(2,3))
                        {
                            case "QQV":X=160;Y=120;break;
                            default:break;
                        }
                        break;
                    case "QC":X=176;Y=144;break;
                    case "QV":X=320;Y=240;break;
                    case "WQ":  // WQ //
                        switch(series.ToUpper().Substring(2,3))
                        {
                            case "WQH":X=2560;Y=1440;break;
                            case "WQX":X=2560;Y=1600;break;
                            default:X=480;Y=272;break;
                        }
                        break;
                    case "VG":X=640;Y=480;break;
                    case "WV":X=800;Y=480;break;
                    case "SV":X=800;Y=600;break;
                    case "XG":X=1024;Y=768;break;
                    case "HD":  // "HD" //
                        switch(series.ToUpper().Substring(2,3))
                        {
                            case "HDP":X=1600;Y=900;break;
                            default:X=1280;Y=720;break;
                        }
                        break;
                    case "WX":  // WX //
                        switch(series.ToUpper().Substring(2,3))
                        {
                            case "WXA":X=1280;Y=768;break;
                            case "WXP":X=1440;Y=900;break;
                            default:X=1280;Y=800;break;
                        }
                        break;
                    case "FW":  // FW //
                        switch(series.ToUpper().Substring(2,3))
                        {
                            case "FWX":X=1366;Y=768;break;
                            default:X=1280;Y=800;break;
                        }
                        break;
                    case "SX":  // SXP //
                        switch(series.ToUpper().Substring(2,3))
                        {
	                        case "SXP":X=1400;Y=1050;break;
	                        default:X=1280;Y=1024;break;
                        }
                        break;
                    case "WS":  // WSP //
                        switch(series.ToUpper().Substring(2,3))
                        {
                            case "WSP":X=1680;Y=1050;break;
                            default:X=1600;Y=1024;break;
                        }
                        break;
                    case "UX":X=1600;Y=1200;break;
                    case "FH":X=1920;Y=1080;break;
                    case "WU":  // WU //
                        switch(series.ToUpper().Substring(2,3))
                        {
                            case "WUX":X=1920;Y=1200;break;
                            default:break;
                        }
                        break;
                    case "UF":  // UF //
                        switch(series.ToUpper().Substring(2,3))
                        {
                            case "UFH":X=2560;Y=1080;break;
                            default:break;
                        }
                        break;
                    case "UH":  // UH //
                        switch(series.ToUpper().Substring(2,3))
                        {
                            case "UHD":X=3840;Y=2160;break;
                            default:break;
                        }
                        break;
                    default:break;
                }
            }
            // memSw is replaced by a fresh array on every call, so any values stored by an earlier
            // setup are lost; -1 marks each of the 64 slots as not yet set.
            memSw=new int[64];
            for(int i=0;i<64;i++) {memSw[i]=-1;}
            // Exact, upper-cased match against the full part number, so any suffix difference
            // drops to the default case. Only the first two matched cases and the last one assign
            // X and Y here; the other two keep the values from the parse and override stages.
            switch (series.ToUpper())
            {
                case "GT480X272C-C900":
                    X=480;		
                    Y=272; 
                    colorDepth=24;
                    FROM2Capacity=131596288;
                    Capacity_ImageRam=4096;
                    Capacity_FROM1=2097152;
                    // In each matched case Capacity_FROM2 is copied from FROM2Capacity, so the two
                    // fields hold the same value after setup.
                    Capacity_FROM2=FROM2Capacity;
                    Capacity_GPRAM=1024;
                    Capacity_GPROM=65536;
                    FROM1_PageSize=131072;		 	    
                    FROM2_PageSize=131072;
                    GPFROM_PageSize=4096;
                    GPFROM_NumberOfPageForNormalUse=16;		
                    FROM2_NumberOfPageForNormalUse=1004;
                    pixPitchX=0.198f; 
                    pixPitchY=0.198f;
                    this.Name=series.ToUpper();
                    this.NativeColorFormat=imageFormat.Color24;
                    break;
                case "GT480X272A-C903PA":  // JapanTestProject 
		        case "GTWQ043C3A00PA":
                    X=480;
                    Y=272; 
                    colorDepth=24;
                    FROM2Capacity=234881024;
                    Capacity_ImageRam=4096;
                    Capacity_FROM1=2097152;
                    Capacity_FROM2=FROM2Capacity;
                    Capacity_GPRAM=1024;
                    Capacity_GPROM=65536;
                    GPFROM_NumberOfPageForNormalUse=16;
                    FROM2_NumberOfPageForNormalUse=1792;
                    FROM1_PageSize=131072;		 	    
                    FROM2_PageSize=131072;
                    GPFROM_PageSize=4096;
                    pixPitchX=0.198f; 
                    pixPitchY=0.198f;
                    this.Name=series.ToUpper();
                    this.NativeColorFormat=imageFormat.Color24;
                    break;
                // No X or Y assignment in this case: for "GT800X480A-C903P" the parse stage
                // already produced 800x480 and the code "80" matches no override.
                case "GT800X480A-C903P":  // JapanTestProject 
		            colorDepth=16;
                    FROM2Capacity=234881024;
                    Capacity_ImageRam=4096;
                    Capacity_FROM1=2097152;
                    Capacity_FROM2=FROM2Capacity;
                    Capacity_GPRAM=1024;
                    Capacity_GPROM=65536;
                    GPFROM_NumberOfPageForNormalUse=16;
                    FROM2_NumberOfPageForNormalUse=1792;
                    FROM1_PageSize=131072;		 	    
                    FROM2_PageSize=131072;
                    GPFROM_PageSize=4096;
                    pixPitchX=0.190f; 
                    pixPitchY=0.190f;
                    this.Name=series.ToUpper();
                    this.NativeColorFormat=imageFormat.Color16HS;
                    break;
                case "GT800X480A-C903PA":  // English-version //
                case "GTWV070C3A01PA":
                    colorDepth=16;
                    FROM2Capacity=234881024;
                    Capacity_ImageRam=4096;
                    Capacity_FROM1=2097152;
                    Capacity_FROM2=FROM2Capacity;
                    Capacity_GPRAM=1024;
                    Capacity_GPROM=65536;
                    GPFROM_NumberOfPageForNormalUse=16;		 
                    FROM2_NumberOfPageForNormalUse=1792;
                    FROM1_PageSize=131072;		 	    
                    FROM2_PageSize=131072;
                    GPFROM_PageSize=4096;
                    pixPitchX=0.1926f; 
                    pixPitchY=0.179f;
                    this.Name=series.ToUpper();
                    this.NativeColorFormat=imageFormat.Color16;
                    break;
                case "GTWV050C3A00PA":
                    colorDepth=16;
                    FROM2Capacity=234881024;
                    Capacity_ImageRam=4096;
                    Capacity_FROM1=2097152;
                    Capacity_FROM2=FROM2Capacity;
                    Capacity_GPRAM=1024;
                    Capacity_GPROM=65536;
                    GPFROM_NumberOfPageForNormalUse=16;		 
                    FROM2_NumberOfPageForNormalUse=1792;
                    FROM1_PageSize=131072;		 	    
                    FROM2_PageSize=131072;
                    GPFROM_PageSize=4096;
                    // The pitch here is computed as 108.0/800, which gives 0.135, and the same
                    // value is used for both axes.
                    pixPitchX=(float)(108.0/800); 
                    pixPitchY=(float)(108.0/800);
                    this.Name=series.ToUpper();
                    this.NativeColorFormat=imageFormat.Color16HS;
                    // Set explicitly because this part number contains no "X", so the parse stage
                    // only supplied its defaults.
                    X=800;Y=480;
                    break;
                // Unknown part numbers get only a Name; colorDepth, capacities, page sizes, pitch
                // and NativeColorFormat keep whatever they held before, which is zero on a new
                // object.
                default:this.Name="Undefined_Part_number";break;
            }
        }
        #endregion

        // utility methods //

        private string Name;
        #region -- resolution --
        /// <summary>
        /// Takes a "WIDTHXHEIGHT" string such as "1024X768" and splits at the first "X". An "X" at
        /// index 0 or no "X" at all leaves X and Y unchanged, but colorDepth is still set.
        /// Non-numeric parts make int.Parse throw, with no catch here.
        /// </summary>
        public void setResolution(string Resol)
        {
            int ind=Resol.IndexOf("X");
            if(ind>0)
            {
                X=int.Parse(Resol.Substring(0,ind));
                Y=int.Parse(Resol.Substring(ind+1));
            }
            // Only the exact string "800X480" selects 16-bit depth; every other string, including
            // "800x480" in lower case, selects 24. RealtimeBitImageDsiplay reads this value.
            if(Resol=="800X480") {this.colorDepth=16;}
            else {this.colorDepth=24;}
        }
        /// <summary>
        /// Builds the text from the current X and Y, so under R90 or R270 rotation the width and
        /// height come out swapped relative to _X and _Y.
        /// </summary>
        public string getResolution(string Resol) {return X.ToString()+"X"+Y.ToString();}
        #endregion

        private int _X;
        /// <summary>
        /// Width as seen in the current rotation: for R90 and R270 it reads and writes _Y,
        /// otherwise _X. Changing rotation after setup therefore swaps what X and Y report without
        /// moving any stored value.
        /// </summary>
        public int X
        {
            get
            {
                switch(rotation)
                {
                    case rotationAngle.R90:
                    case rotationAngle.R270:return _Y;
                    default: return _X;
                }
            }
            set
            {
                switch(rotation)
                {
                    case rotationAngle.R90:
                    case rotationAngle.R270: _Y=value;break;
                    default: _X=value;break;
                }
            }
        }
        private int _Y;
        /// <summary>
        /// Mirror of X: for R90 and R270 it maps to _X, otherwise to _Y, so X and Y together always
        /// read the two backing fields in one order or the other.
        /// </summary>
        public int Y
        {
            get
            {
                switch(rotation)
                {
                    case rotationAngle.R90:
                    case rotationAngle.R270: return _X;
                    default: return _Y;
                }
            }
            set
            {
                switch(rotation)
                {
                    case rotationAngle.R90:
                    case rotationAngle.R270: _X=value;break;
                    default: _Y=value;break;
                }
            }
        }
        /// <summary>
        /// 16 or 24 after setParameters for the known part numbers or after setResolution; 0 on a
        /// new object whose part number matched no case. RealtimeBitImageDsiplay picks its format
        /// byte from this.
        /// </summary>
        public int colorDepth;
        public int Capacity_ImageRam;
        public int Capacity_FROM1;
        public int Capacity_FROM2;
        /// <summary>
        /// Set together with Capacity_FROM2 in each part-number case, which copies it.
        /// </summary>
        public int FROM2Capacity;
        public int Capacity_GPRAM;
        public int Capacity_GPROM;
        public int FROM1_PageSize;
        public int FROM2_PageSize;
        public int GPFROM_PageSize;
        public int FROM2_NumberOfPageForNormalUse;
        public int GPFROM_NumberOfPageForNormalUse;
        public float pixPitchX;
        public float pixPitchY;
        private string _Series="GT";
        public imageFormat NativeColorFormat;
        /// <summary>
        /// Read by the X and Y accessors on every access; R0 and R180 leave the axes as stored.
        /// </summary>
        public rotationAngle rotation;
        public bool available_powerDownMode;

        // firmware version //
        public uint firmwareVersion;

        // memory switch //
        public int[] memSw;

        #region -- enumeretors --
        /// <summary>
        /// Re-runs the full setup for a new part number and firmware; see setParameters for which
        /// fields persist when a case leaves them untouched.
        /// </summary>
        public void setName(string _name,uint _firmware) {this.setParameters(_name,_firmware);}
        /// <summary>
        /// Maps a name to the enum. Unknown names, including null, give UseDefalt.
        /// </summary>
        public imageFormat getImageFormat(string formatCode)
        {
            // The match is exact and case-sensitive, so "color16" or "Color12bit" (lower-case b)
            // gives UseDefalt. Note the spellings differ between entries, such as Color12Bit and
            // Color12bitPacked, and must be matched as written.
            switch(formatCode)
            {
                case "UseDefalt":return imageFormat.UseDefalt;
                case "NativeFormat":return imageFormat.NativeFormat;
                case "Monochrome":return imageFormat.Monochrome;
                case "Color6bit":return imageFormat.Color6bit;
                case "Color12Bit":return imageFormat.Color12Bit;
                case "Color16":return imageFormat.Color16;
                case "Color16HS":return imageFormat.Color16HS;
                case "Color24":return imageFormat.Color24;
                case "BMPFileFormat":return imageFormat.BMPFileFormat;
                case "Color6bitPacked":return imageFormat.Color6bitPacked;
                case "Color12bitPacked":return imageFormat.Color12bitPacked;
                case "Color24Packed":return imageFormat.Color24Packed;
                case "MonochromePacked":return imageFormat.MonochromePacked;
                case "MonochromeDither":return imageFormat.MonochromeDither;
                case "MonochromePackedDither":return imageFormat.MonochromePackedDither;
                case "Color6bitDither":return imageFormat.Color6bitDither;
                case "Color12BitDither":return imageFormat.Color12BitDither;
                case "Color16Dither":return imageFormat.Color16Dither;
                case "Color16HSDither":return imageFormat.Color16HSDither;
                case "Color6bitPackedDither":return imageFormat.Color6bitPackedDither;
                case "Color12bitPackedDither":return imageFormat.Color12bitPackedDither;
                default:return imageFormat.UseDefalt;
            }
        }
        #endregion

        #region --- serial flash function data ---
        /// <summary>
        /// Returns a fixed 48-byte sequence with no inputs and no instance state. It differs from
        /// sfReeadBlock4 at exactly two positions, index 20 (0x05 here, 0x04 there) and index 37
        /// (0x06 here, 0x05 there).
        /// </summary>
        public byte[] sfReeadBlock5(out int byteCount)
        {
            byteCount=48;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;
            data[a++]=0x3A;
            data[a++]=0x27;
            data[a++]=0x00;
            data[a++]=0x53;
            data[a++]=0x55;
            data[a++]=0x69;
            data[a++]=0x6E;
            data[a++]=0x53;
            data[a++]=0x47;
            data[a++]=0xF0;
            data[a++]=0x4D;
            data[a++]=0x44;
            data[a++]=0x31;
            data[a++]=0x4C;
            data[a++]=0x23;
            data[a++]=0x41;
            data[a++]=0x3D;
            data[a++]=0x00;
            data[a++]=0x00;
            data[a++]=0x05;
            data[a++]=0x14;
            data[a++]=0x4C;
            data[a++]=0x52;
            data[a++]=0x40;
            data[a++]=0x3D;
            data[a++]=0x61;
            data[a++]=0x4C;
            data[a++]=0x23;
            data[a++]=0x41;
            data[a++]=0x69;
            data[a++]=0x43;
            data[a++]=0x23;
            data[a++]=0x41;
            data[a++]=0x3C;
            data[a++]=0x00;
            data[a++]=0x00;
            data[a++]=0x06;
            data[a++]=0x14;
            data[a++]=0xED;
            data[a++]=0xFF;
            data[a++]=0x42;
            data[a++]=0x4B;
            data[a++]=0x1F;
            data[a++]=0x5E;
            data[a++]=0x80;
            data[a++]=0x00;
            data[a++]=0x00;
            return data;
        }
        /// <summary>
        /// Same fixed 48-byte layout as sfReeadBlock5 except the bytes at index 20 and 37, which
        /// are each one lower here.
        /// </summary>
        public byte[] sfReeadBlock4(out int byteCount)
        {
            byteCount=48;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;
            data[a++]=0x3A;
            data[a++]=0x27;
            data[a++]=0x00;
            data[a++]=0x53;
            data[a++]=0x55;
            data[a++]=0x69;
            data[a++]=0x6E;
            data[a++]=0x53;
            data[a++]=0x47;
            data[a++]=0xF0;
            data[a++]=0x4D;
            data[a++]=0x44;
            data[a++]=0x31;
            data[a++]=0x4C;
            data[a++]=0x23;
            data[a++]=0x41;
            data[a++]=0x3D;
            data[a++]=0x00;
            data[a++]=0x00;
            data[a++]=0x04;
            data[a++]=0x14;
            data[a++]=0x4C;
            data[a++]=0x52;
            data[a++]=0x40;
            data[a++]=0x3D;
            data[a++]=0x61;
            data[a++]=0x4C;
            data[a++]=0x23;
            data[a++]=0x41;
            data[a++]=0x69;
            data[a++]=0x43;
            data[a++]=0x23;
            data[a++]=0x41;
            data[a++]=0x3C;
            data[a++]=0x00;
            data[a++]=0x00;
            data[a++]=0x05;
            data[a++]=0x14;
            data[a++]=0xED;
            data[a++]=0xFF;
            data[a++]=0x42;
            data[a++]=0x4B;
            data[a++]=0x1F;
            data[a++]=0x5E;
            data[a++]=0x80;
            data[a++]=0x00;
            data[a++]=0x00;
            return data;
        }
        /// <summary>
        /// Unlike the other builders, this one writes address and size high byte first, four bytes
        /// each after a six-byte prefix, for 14 bytes in total.
        /// </summary>
        public byte[] GetFROM2Sum(int add,int size,out int byteCount)
        {
            byteCount=14;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;
            data[a++]=0x28;
            data[a++]=0x65;
            data[a++]=0x40;
            data[a++]=0x21;
            data[a++]=0x00;
            // Example: add = 0x00123456 and size = 0x1000 produce 00 12 34 56 then 00 00 10 00.
            // The masks keep exactly one byte per shift, so negative values come out as their
            // two's-complement bytes.
            data[a++]=(byte)((add & 0xFF000000)>>24);
            data[a++]=(byte)((add & 0xFF0000)>>16);
            data[a++]=(byte)((add & 0xFF00)>>8);
            data[a++]=(byte)(add & 0xFF);
            data[a++]=(byte)((size & 0xFF000000)>>24);
            data[a++]=(byte)((size & 0xFF0000)>>16);
            data[a++]=(byte)((size & 0xFF00)>>8);
            data[a++]=(byte)(size & 0xFF);
            return data;
        }
        #endregion

        #region ... over_writemode 
        /// <summary>
        /// Fixed two-byte command; this and the next three builders share the 0x1F prefix and
        /// differ only in the second byte.
        /// </summary>
        public byte[] over_writeMode(out int byteCount)
        {
            byteCount=2;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;
            data[a++]=0x01;
            return data;
        }
        #endregion

        #region ... verticalScrellMode
        public byte[] verticalScrollMode(out int byteCount)
        {
            byteCount=2;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;
            data[a++]=0x02;
            return data;
        }
        #endregion

        #region ... horizontalScrollMode
        public byte[] horizontalScrellMode(out int byteCount)
        {
            byteCount=2;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;
            data[a++]=0x03;
            return data;
        }
        #endregion

        #region ... horizontal Scroll mode ON

        public byte[] horizontalScrollModeScrollON(out int byteCount)
        {
            byteCount=2;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;
            data[a++]=0x05;
            return data;
        }
        #endregion

        #region ... power down mode setting ...
        /// <summary>
        /// mode is cast straight to a byte with no range check, so values above 255 keep only their
        /// low eight bits.
        /// </summary>
        public byte[] powerSavingMode(int mode,out int byteCount)
        {
            byteCount=6;
            byte[] sendData=new byte[byteCount];
            int a=0;
            sendData[a++]=0x1F;
            sendData[a++]=0x28;
            sendData[a++]=0x61;
            sendData[a++]=0x48;
            sendData[a++]=0x01;
            sendData[a++]=(byte)mode;
            return sendData;
        }
        #endregion

        #region ... touch scan period during power down mode  ...
        public byte[] touchScanPeriodSettingAtPowerSavingMode(int period,out int byteCount)
        {
            byteCount=5;
            // The period is clamped into 5..254 before the cast, so the byte can never be 0-4 or
            // 255. Example: 2 becomes 5, 300 becomes 254, 100 stays 100.
            if(period<5) {period=5;}
            if(period>254) {period=254;}
            byte[] sendData=new byte[byteCount];
            int a=0;
            sendData[a++]=0x1F;
            sendData[a++]=0x28;
            sendData[a++]=0x61;
            sendData[a++]=0x49;
            sendData[a++]=(byte)period;
            return sendData;
        }
        #endregion

        #region ... memory rewrite mode ...

        #region // memoryReWriteModeStart() //
        /// <summary>
        /// Ten fixed bytes with no inputs; the last six carry the ASCII letters noted beside them.
        /// </summary>
        public byte[] memoryReWriteModeStart(out int byteCount)
        {
            byteCount=10;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1c;
            data[a++]=0x7c;
            data[a++]=0x4d;
            data[a++]=0xd0;
            data[a++]=0x4d;//  M  
            data[a++]=0x4f;//  O  
            data[a++]=0x44;//  D  
            data[a++]=0x45;//  E  
            data[a++]=0x49;//  I  
            data[a++]=0x4e;//  N
            return data;
        }
        #endregion
        #endregion

        #region ... macor execution ...
        /// <summary>
        /// The macro code and both t values are cast to bytes with no checks, so t1 or t2 above 255
        /// wrap to their low eight bits; the macroCode values all fit in one byte.
        /// </summary>
        public byte[] MacroExecution(macroCode macro,int t1,int t2,out int byteCount)
        {
            byteCount=5;
            byte[] sendData=new byte[byteCount];
            int a=0;
            sendData[a++]=0x1F;
            sendData[a++]=0x5E;
            sendData[a++]=(byte)macro;
            sendData[a++]=(byte)t1;	
            sendData[a++]=(byte)t2;
            return sendData;
        }

        #endregion

        #region >> FromMacroDefineHeader(PMNumber,length) <<
        /// <summary>
        /// length is written as two bytes, low first, so it covers 0..65535; for example 0x0123
        /// becomes 23 01, and anything larger loses its upper bits. PMNumber, t1 and t2 are
        /// truncated to one byte each.
        /// </summary>
        public byte[] FromMacroDefineHeader(int PMNumber,int length,int t1,int t2,out int byteCount)
        {
            byteCount=9;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;
            data[a++]=0x28;
            data[a++]=0x65;
            data[a++]=0x12;
            data[a++]=(byte)PMNumber;
            data[a++]=(byte)(length & 0xFF);
            data[a++]=(byte)((length>>8) & 0xFF);
            data[a++]=(byte)t1;	
            data[a++]=(byte)t2;
            return data;
        }
        #endregion

        #region >> FromMacroDifineHeader (length) << 
        /// <summary>
        /// Same nine-byte layout as FromMacroDefineHeader with the number byte fixed at 0x01, so
        /// FromMacroDifineHeader(len,t1,t2) equals FromMacroDefineHeader(1,len,t1,t2).
        /// </summary>
        public byte[] FromMacroDifineHeader(int length,int t1,int t2,out int byteCount)
        {
            byteCount=9;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;
            data[a++]=0x28;
            data[a++]=0x65;
            data[a++]=0x12;
            data[a++]=0x01;  
            data[a++]=(byte)(length & 0xFF);
            data[a++]=(byte)((length>>8) & 0xFF);
            data[a++]=(byte)t1;	
            data[a++]=(byte)t2;
            return data;
        }
        #endregion

        #region >> TocuhSetttingPackageDataStoreHeader(a) <<
        /// <summary>
        /// Five bytes; the package number a is truncated to its low byte.
        /// </summary>
        public byte[] TouchSettingPackageDataStoreHeader(int a,out int byteCount) 
        {
            byteCount=5;
            byte[] data=new byte[byteCount];
            int cnt=0;
            data[cnt++]=0x1F;
            data[cnt++]=0x28;
            data[cnt++]=0x65;
            data[cnt++]=0x1c;
            data[cnt++]=(byte)a;
            return data;
        }
        #endregion

        #region >>> TouchSettingPackageSelection(a) <<<
        /// <summary>
        /// Five bytes ending in the package number, truncated to one byte like the store header
        /// above.
        /// </summary>
        public byte[] TouchSettingPackageSelection(int a,out int byteCount)
        {
            byteCount=5;
            byte[] data=new byte[byteCount];
            int cnt=0;
            data[cnt++]=0x1F;
            data[cnt++]=0x4B;	// K //
            data[cnt++]=0x70;	// p 
            data[cnt++]=0x10;
            data[cnt++]=(byte)a;
            return data;  
        }
        #endregion

        #region ... user flash Font Address ...
        /// <summary>
        /// Address and size are written as four bytes each, low byte first. Example: address
        /// 0x00012345 becomes 45 23 01 00; (byte) casts drop everything above each shifted byte.
        /// </summary>
        public byte[] UserFontAddAndSize(int address,int size,out int byteCount)
        {
            byteCount=12;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;  
            data[a++]=0x28;
            data[a++]=0x67;
            data[a++]=0x07;
            data[a++]=(byte)address;
            data[a++]=(byte)(address>>8);
            data[a++]=(byte)(address>>16);
            data[a++]=(byte)(address>>24);
            data[a++]=(byte)size;
            data[a++]=(byte)(size>>8);
            data[a++]=(byte)(size>>16);
            data[a++]=(byte)(size>>24);
            return data;
        } 
        #endregion

        #region ... Display modes ...
        /// <summary>
        /// Produces the same three bytes as writeMixtureDisplayModeSet: true gives 0x11 (thruWrite)
        /// and false gives 0x10 (normalWrite).
        /// </summary>
        public byte[] WriteMixtureMode(bool thru,out int byteCount)
        {
            byteCount=3;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;
            data[a++]=0x77;
            if(thru) {data[a++]=0x11;}
            else {data[a++]=0x10;}
            return data;
        }
        #endregion

        #region ... downloaded bit image display ...
        /// <summary>
        /// The parameters X and Y hide the class's X and Y properties inside this method, so the
        /// module resolution is not used here. Address takes three low bytes plus five high bits
        /// merged into the memory byte; sX, X and Y go out as two bytes each, low first, and fmt
        /// keeps only its low byte.
        /// </summary>
        public byte[] downloadedBitImageDisplay(memory mem,int address,int sX,int X,int Y,imageFormat fmt,out int byteCount)
        {
            byteCount=15;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;
            data[a++]=0x28;
            data[a++]=0x66;
            data[a++]=0x10;
            // The memory code and address bits 24-28 share one byte. Example: mem = FROM2 (0x10)
            // and address 0x02000100 give 0x12, then 00 01 00 for the lower three address bytes.
            data[a++]=(byte)((int)mem+((address>>24) & 0x1F));
            data[a++]=(byte)(address & 0xFF);
            data[a++]=(byte)((address>>8) & 0xFF);
            data[a++]=(byte)((address>>16) & 0xFF);
            data[a++]=(byte)(sX & 0xFF);
            data[a++]=(byte)((sX>>8) & 0xFF);
            data[a++]=(byte)(X & 0xFF);
            data[a++]=(byte)((X>>8) & 0xFF);
            data[a++]=(byte)(Y & 0xFF);
            data[a++]=(byte)((Y>>8) & 0xFF);
            data[a++]=(byte)fmt;
            return data;
        }
        /// <summary>
        /// Eleven bytes: merged memory/address byte, three lower address bytes, a two-byte index
        /// low first, and the format's low byte.
        /// </summary>
        public byte[] packagedDownloadedBitImageDisplay(memory mem,int tableAddress,int indexNumber,imageFormat fmt,out int byteCount)
        {
            byteCount=11;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;
            data[a++]=0x28;
            data[a++]=0x66;
            data[a++]=0x20;
            // Only address bits 24-26 are merged here (mask 0x07), so for example mem = FROM2 and
            // tableAddress 0x05000000 give 0x15, and bits 27 and up are dropped.
            data[a++]=(byte)((int)mem+((tableAddress>>24) & 0x07));
            data[a++]=(byte)(tableAddress & 0xFF);
            data[a++]=(byte)((tableAddress>>8) & 0xFF);
            data[a++]=(byte)((tableAddress>>16) & 0xFF);
            data[a++]=(byte)(indexNumber & 0xFF);
            data[a++]=(byte)((indexNumber>>8) & 0xFF);
            data[a++]=(byte)fmt;
            return data;
        }
        #endregion

        #region ... write mixture display mode ...
        /// <summary>
        /// Writes the enum value as the third byte, so normalWrite and thruWrite give the same
        /// bytes as WriteMixtureMode(false) and WriteMixtureMode(true).
        /// </summary>
        public byte[] writeMixtureDisplayModeSet(writeMixtureDisplayMode mode,out int byteCount)
        {
            byteCount=3;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;
            data[a++]=0x77;
            data[a++]=(byte)mode;
            return data;
        }
        #endregion

        #region --- commands for clearing the output of an entire Graphic LCD Module ---
        /// <summary>
        /// Single byte 0x0C, the same output as displayClear.
        /// </summary>
        public byte[] ClearScreen(out int byteCount)
        {
            byteCount=1;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x0C;
            return data;
        }
        #endregion

        #region ... system parameters ...
        /// <summary>
        /// Builds the request bytes only; the switch number is truncated to one byte and the memSw
        /// field is left untouched.
        /// </summary>
        public byte[] memorySwDataSend(int sw,out int byteCount)
        {
            byteCount=5;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;
            data[a++]=0x28;
            data[a++]=0x65;
            data[a++]=0x04;
            data[a++]=(byte)sw;
            return data;
        }
        /// <summary>
        /// Six bytes with switch number and value each truncated to one byte, so val above 255
        /// keeps its low eight bits.
        /// </summary>
        public byte[] memorySwSetting(int sw,int val,out int byteCount)
        {
            byteCount=6;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;
            data[a++]=0x28;
            data[a++]=0x65;
            data[a++]=0x03;
            data[a++]=(byte)sw;
            data[a++]=(byte)(val);
            return data;
        }
        #endregion

        #region // UserSetupMode //
        /// <summary>
        /// Six fixed bytes; the last two are ASCII "I" and "N".
        /// </summary>
        public byte[] userSetupModeIn(out int byteCount)
        {
            byteCount=6;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;
            data[a++]=0x28;		
            data[a++]=0x65;		
            data[a++]=0x01;		
            data[a++]=0x49;		// I // 
            data[a++]=0x4E;
            return data;
        }
        #endregion

        #region >> userSetupMdeOut <<
        /// <summary>
        /// Eight fixed bytes: the four-byte prefix, ASCII "OUT", and a trailing 0x00.
        /// </summary>
        public byte[] userSetupModeOut(out int byteCount)
        {
            byteCount=8;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;
            data[a++]=0x28;
            data[a++]=0x65;
            data[a++]=0x02;
            data[a++]=0x4F;
            data[a++]=0x55;
            data[a++]=0x54;
            data[a++]=0x00;
            return data;
        }
        #endregion

        #region <> DeepInatialize (not comfort) <>
        /// <summary>
        /// The thirteen bytes are userSetupModeIn's six bytes followed by the first seven bytes of
        /// userSetupModeOut, without that method's trailing 0x00.
        /// </summary>
        public byte[] DeepInitialize(out int byteCount) 
        {
            byteCount=13;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;
            data[a++]=0x28;
            data[a++]=0x65;
            data[a++]=0x01;
            data[a++]=0x49;
            data[a++]=0x4E;
            data[a++]=0x1F;
            data[a++]=0x28;
            data[a++]=0x65;
            data[a++]=0x02;
            data[a++]=0x4F;
            data[a++]=0x55;
            data[a++]=0x54;
            return data;
        }
        #endregion

        #region >.> InitializeDisplay (not comfort) <.<
        /// <summary>
        /// Two fixed bytes, 0x1F 0x40.
        /// </summary>
        public byte[] InitializeDisplay(out int byteCount)
        {
            byteCount=2;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;
            data[a++]=0x40;
            return data;
        }
        #endregion

        #region >> GP memory String <<
        /// <summary>
        /// Size takes three bytes low first (up to 0xFFFFFF); the address also takes three, and
        /// only for GPFrom2 are address bits 24-27 merged into the memory byte.
        /// </summary>
        public byte[] GPMemSend(int size,GPMemType memType,int address,out int byteCount)
        {
            byteCount=11;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;
            data[a++]=0x28;
            data[a++]=0x65;
            data[a++]=0x28;
            data[a++]=(byte)(size & 0xFF);
            data[a++]=(byte)((size>>8) & 0xFF);
            data[a++]=(byte)((size>>16) & 0xFF);
            // Example: GPFrom2 (0x10) with address 0x03004000 gives 0x13, then 00 40 00. For GPRam
            // and GPFrom the memory byte is the plain enum value and address bits above 23 are
            // dropped.
            if(memType==GPMemType.GPFrom2) {data[a++]=(byte)((int)memType+((address>>24)&0x0F));}
            else {data[a++]=(byte)memType;}
            data[a++]=(byte)(address & 0xFF);
            data[a++]=(byte)((address>>8) & 0xFF);
            data[a++]=(byte)((address>>16) & 0xFF);
            return data;
        }
        #endregion

        #region >> GP memory store header <<
        /// <summary>
        /// Same eleven-byte layout and address rules as GPMemSend; only the fourth byte differs,
        /// 0x18 here against 0x28 there.
        /// </summary>
        public byte[] GPMemStoreHeader(int size,GPMemType memType,int address,out int byteCount)
        {
            byteCount=11;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;
            data[a++]=0x28;
            data[a++]=0x65;
            data[a++]=0x18;
            data[a++]=(byte)(size & 0xFF);
            data[a++]=(byte)((size>>8) & 0xFF);
            data[a++]=(byte)((size>>16) & 0xFF);
            if(memType==GPMemType.GPFrom2) {data[a++]=(byte)((int)memType+((address>>24)&0x0F));}
            else {data[a++]=(byte)memType;}
            data[a++]=(byte)(address & 0xFF);
            data[a++]=(byte)((address>>8) & 0xFF);
            data[a++]=(byte)((address>>16) & 0xFF);
            return data;
        }
        #endregion

        #region >> CharacterBackgroundColorEnable <<
        /// <summary>
        /// The flag maps to a final byte of 1 or 0.
        /// </summary>
        public byte[] CharacterBackgroundColorEnable(bool enable,out int byteCount)
        {
            byteCount=5;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;
            data[a++]=0x28;
            data[a++]=0x67;
            data[a++]=0x58;
            if(enable) {data[a++]=0x01;}
            else {data[a++]=0x00;}
            return data;
        }
        #endregion

        #region >> ReverseDisplay <<
        /// <summary>
        /// Three bytes; true gives 0x01 and false 0x00 as the last byte.
        /// </summary>
        public byte[] ReverseDisplay(bool rev,out int byteCount)
        {
            byteCount=3;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;
            data[a++]=0x72;
            if(rev) {data[a++]=0x01;}
            else {data[a++]=0x00;}
            return data;
        }
        #endregion

        #region >> select charactor table << !!
        /// <summary>
        /// Values are sent as one byte by characterTableType, so each member must stay within
        /// 0..255.
        /// </summary>
        public enum characterTable
        {
            PC437=0,			// US English;(standard ASCII code,**DEFAULT**) 
            Katakana=1,
            PC850=2,
            PC860=3,
            PC863=4,
            PC865=5,
            WPC1252=16,
            PC866=17,
            PC852=18,
            PC858=19,
            UTF8=254,			// UTF8
            UserTable=255
        }

        /// <summary>
        /// Three bytes with the 0x1B prefix rather than 0x1F; the table value is the last byte.
        /// </summary>
        public byte[] characterTableType(characterTable ct,out int byteCount)
        {
            byteCount=3;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1B;
            data[a++]=0x74;
            data[a++]=(byte)ct;
            return data;
        }
        #endregion

        #region >> font size - character magnify << !!
        /// <summary>
        /// Values go out as the last byte of fontSizeSelect.
        /// </summary>
        public enum fontSize
        {
            OutlineFont=0,
            F6X8=1,
            F8X16=2,
            F12X24=3,
            F16X32=4
        }
        /// <summary>
        /// Five bytes; the enum value is cast to the final byte.
        /// </summary>
        public byte[] fontSizeSelect(fontSize fs,out int byteCount)
        {
            byteCount=5;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;
            data[a++]=0x28;
            data[a++]=0x67;
            data[a++]=0x01;
            data[a++]=(byte)fs;
            return data;
        }
        #endregion

        #region <> Outline Font type select <>
        /// <summary>
        /// Sent as one byte, so none and UserSuppliedFont are 0x80 and 0xFF on the wire.
        /// </summary>
        public enum outlineFontType
        {
            Japanese=0,
            Korean=1,
            SimplifiedChinese=2,
            TraditionalChinese=3,
            none=0x80,
            UserSuppliedFont=0xFF
        }
        /// <summary>
        /// Five bytes ending in the font type's byte value.
        /// </summary>
        public byte[] outlineFontTypeSelect(outlineFontType fontType,out int byteCount)
        {
            byteCount=5;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;
            data[a++]=0x28;
            data[a++]=0x67;
            data[a++]=0x08;
            data[a++]=(byte)fontType;
            return data;
        }
        #endregion

        #region /// 0x80-0xFF coadpoint selection ///
        /// <summary>
        /// Used by select2ByteFont for its final byte.
        /// </summary>
        public enum OnOff
        {
            off=0,
            on=1
        }
        /// <summary>
        /// Five bytes; off gives a final 0 and on a final 1.
        /// </summary>
        public byte[] select2ByteFont(OnOff oo,out int byteCount)
        {
            byteCount=5;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;
            data[a++]=0x28;
            data[a++]=0x67;
            data[a++]=0x02;
            data[a++]=(byte)oo;
            return data;
        }
        #endregion

        #region <> outline Font Size <>
        /// <summary>
        /// Four 16-bit fields, each written low byte first; (byte)(v &gt;&gt; 8) keeps bits 8-15,
        /// so values above 65535 lose their upper bits. Example: Ysize 24 becomes 18 00.
        /// </summary>
        public byte[] outlineFontSize(int Ylspace,int Ysize,int Xsize,int BaseOffset,out int byteCount)
        {
            byteCount=12;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;
            data[a++]=0x28;
            data[a++]=0x67;
            data[a++]=0x06;
            data[a++]=(byte)(Ylspace & 0xFF);
            data[a++]=(byte)(Ylspace >> 8);
            data[a++]=(byte)(Ysize & 0xFF);
            data[a++]=(byte)(Ysize >> 8);
            data[a++]=(byte)(Xsize & 0xFF);
            data[a++]=(byte)(Xsize >> 8);
            data[a++]=(byte)(BaseOffset & 0xFF);
            data[a++]=(byte)(BaseOffset >> 8);
            return data;
        }
        #endregion

        #region >> define user window <<

        /// <summary>
        /// Written as one byte in defineUserWindow: define is 1 and cancel is 0.
        /// </summary>
        public enum userWindowDefineCancell
        {
            define=1,
            cancel=0
        }
        /// <summary>
        /// The parameters X and Y hide the class's properties here, so the window position comes
        /// only from the arguments. Position and size are four 16-bit values, each low byte first.
        /// </summary>
        public byte[] defineUserWindow(byte number,userWindowDefineCancell sw,int X,int Y,int Width,int Height,out int byteCount)
        {
            byte[] data;
            // Window number 0 produces no command: an empty array and a byteCount of 0, which the
            // caller should handle before sending.
            if(number==0) {byteCount=0;data=new byte[0];}
            else
            {
                byteCount=14;
                data=new byte[byteCount]; 
                int a=0;
                data[a++]=0x1F; 
                data[a++]=0x28; 
                data[a++]=0x77; 
                data[a++]=0x02; 
                data[a++]=number; 
                data[a++]=(byte)sw;	
                data[a++]=(byte)(X & 0xFF);
                data[a++]=(byte)(X>>8);
                data[a++]=(byte)(Y & 0xFF);
                data[a++]=(byte)(Y>>8);
                data[a++]=(byte)(Width & 0xFF);
                data[a++]=(byte)(Width>>8);
                data[a++]=(byte)(Height & 0xFF);
                data[a++]=(byte)(Height>>8);
            }
            return data;
        }
        #endregion

        #region >> user window cursor home position << !!
        /// <summary>
        /// Single byte 0x0B.
        /// </summary>
        public byte[] CursorHome(out int byteCount)
        {
            byteCount=1;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x0B;
            return data;
        }
        #endregion

        #region >> user window selection << !!
        /// <summary>
        /// Five bytes ending in the window number, sent unchanged since it is already a byte;
        /// unlike defineUserWindow, number 0 is not special here.
        /// </summary>
        public byte[] selectUserWindow(byte number,out int byteCount)
        {
            byteCount=5;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;
            data[a++]=0x28;
            data[a++]=0x77;
            data[a++]=0x01;
            data[a++]=number;
            return data;
        }
        #endregion

        #region >> character style << !!
        /// <summary>
        /// Sent as one byte by CharacterStyle.
        /// </summary>
        public enum FontStyle
        {
            Normal=0,
            Bold=1,
            Shadow=2,
            Border=3
        }
        /// <summary>
        /// Five bytes; the style value is the final byte.
        /// </summary>
        public byte[] CharacterStyle(FontStyle fs,out int byteCount)
        {
            byteCount=5;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;
            data[a++]=0x28;
            data[a++]=0x67;
            data[a++]=0x41;
            data[a++]=(byte)fs;
            return data;
        }
        #endregion

        #region <> touch mode selection <>

        /// <summary>
        /// Four bytes; the mode is passed through unchanged as the last byte.
        /// </summary>
        public byte[] touchModeSelection(byte touchMode,out int byteCount)
        {
            byteCount=4;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;
            data[a++]=0x50;
            data[a++]=0x01;
            data[a++]=(byte)touchMode;
            return data;
        }
        #endregion

        #region <> Diaplay status Send <>
        /// <summary>
        /// Selection codes for DisplayStatusSend; all fit in one byte.
        /// </summary>
        public enum DisplayStatusSendSelection
        {
            BootVersion=0x01,
            FirmwareVersion=0x02,
            TwoByteCharacter=0x10,
            LanguageType=0x11,
            MemoryChecksum=0x20,
            GPFROM2Checksum=0x21,
            ProductType=0x30,
            DisplayXPixel=0x40,
            DisplayYPixel=0x41,
            TouchSettingPackageName=0x70,
            TouchSettingPackageID=0x71,
            TouchSensitivityGain=0x72,
            TouchSensitivityThreshold=0x73
        }


        /// <summary>
        /// Takes a raw byte, so codes outside DisplayStatusSendSelection can be sent; the output
        /// layout matches the enum overload.
        /// </summary>
        public byte[] DisplayStatusSend(byte selection,out int byteCount)
        {
            byteCount=5;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;
            data[a++]=0x28;
            data[a++]=0x65;
            data[a++]=0x40;
            data[a++]=selection;
            return data;
        }

        /// <summary>
        /// Gives the same five bytes as the byte overload for the same numeric selection.
        /// </summary>
        public byte[] DisplayStatusSend(DisplayStatusSendSelection selection,out int byteCount) 
        {
            byteCount=5;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;
            data[a++]=0x28;//  ( 
            data[a++]=0x65;//  e 
            data[a++]=0x40;//  @ 
            data[a++]=(byte)selection;		
            return data;
        }
        #endregion

        #region <@> Touch panel channel selection <@>
        public byte[] TouchPanelChannelSelect(byte channel,out int byteCount) 
        {
            byteCount=4;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;
            data[a++]=0x50;//  P
            data[a++]=0x21;//  !
            // Only the two low bits are kept, so the channel byte is 0..3; for example channel 5
            // becomes 1.
            data[a++]=(byte)(channel & 0x03);
            return data;
        }
        #endregion

        #region <#> Touch panel data transmit #>
        public enum touchPanelDataTransmit
        {
            on=1,
            off=0
        }
        /// <summary>
        /// Four bytes; on gives a final 1 and off a final 0.
        /// </summary>
        public byte[] TouchPanelDataTransmitOnOff(touchPanelDataTransmit m,out int byteCount) 
        {
            byteCount=4;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;
            data[a++]=0x50;//  P
            data[a++]=0x20;//  ' '
            data[a++]=(byte)m;
            return data;
        }
        #endregion

        #region <.> Touch panel channel switch matrix mode <.>
        /// <summary>
        /// Nine bytes; the fifth byte is fixed at 1 here and at 0 in TouchPanelCoordinateMode,
        /// which otherwise starts with the same four bytes, so that byte selects the mode. The four
        /// matrix arguments follow unchanged.
        /// </summary>
        public byte[] TouchPanelSwitchMatrixMode(byte channel,byte nx,byte cx,byte ny,byte cy,out int byteCount) 
        {
            byteCount=9;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;
            data[a++]=0x50;//  P
            data[a++]=0x10;//  10 x channel
            data[a++]=channel;
            data[a++]=1;
            data[a++]=nx;
            data[a++]=cx;
            data[a++]=ny;
            data[a++]=cy;
            return data;
        }
        #endregion

        #region <.> Touch panel channel coordinate <.>
        /// <summary>
        /// Five bytes: same prefix and channel as TouchPanelSwitchMatrixMode, with the mode byte 0
        /// and no matrix data.
        /// </summary>
        public byte[] TouchPanelCoordinateMode(byte channel,out int byteCount) 
        {
            byteCount=5;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;
            data[a++]=0x50;//  P
            data[a++]=0x10;//  10 x channel
            data[a++]=channel;
            data[a++]=0;
            return data;
        }
        #endregion

        #region {} background color {} R,G,B
        /// <summary>
        /// Seven bytes in R, G, B order after the 0x51 selector; backgroundColor(Color) gives
        /// identical output for the same components.
        /// </summary>
        public byte[] backgroundColor(byte R,byte G,byte B,out int byteCount)
        {
            byteCount=7;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;//	Color depth : 24Bit 
            data[a++]=0x28;
            data[a++]=0x67;
            data[a++]=0x51;
            data[a++]=R;
            data[a++]=G;
            data[a++]=B;
            return data;
        }
        #endregion

        #region ### character color ### R,G,B
        /// <summary>
        /// Same layout as backgroundColor with selector 0x50; the Color overload produces identical
        /// bytes.
        /// </summary>
        public byte[] characterColor(byte R,byte G,byte B,out int byteCount)
        {
            byteCount=7;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;//	Color depth : 24Bit 
            data[a++]=0x28; 
            data[a++]=0x67;  
            data[a++]=0x50;  
            data[a++]=R; 
            data[a++]=G;  
            data[a++]=B;  
            return data;
        }
        #endregion

        #region ::: shadow border color ::: R,G,B
        /// <summary>
        /// Selector 0x52 followed by the colour's R, G and B; the alpha component is not sent.
        /// </summary>
        public byte[] shadowBorderColor(System.Drawing.Color col,out int byteCount)
        {
            byteCount=7;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;//	Color depth : 24Bit 
            data[a++]=0x28; 
            data[a++]=0x67;  
            data[a++]=0x52;  
            data[a++]=col.R; 
            data[a++]=col.G;  
            data[a++]=col.B;  
            return data;
        }
        #endregion

        #region {.} background color {.} Color
        /// <summary>
        /// Same bytes as backgroundColor(byte,byte,byte) with the colour's R, G and B; alpha is
        /// dropped.
        /// </summary>
        public byte[] backgroundColor(System.Drawing.Color col,out int byteCount)
        {
            byteCount=7;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;//	Color depth : 24Bit 
            data[a++]=0x28;
            data[a++]=0x67;
            data[a++]=0x51;
            data[a++]=col.R;
            data[a++]=col.G;
            data[a++]=col.B;
            return data;
        }
        #endregion

        #region =;= touchPanelDataTransmitEnable4HIDofGTVP  =;=
        /// <summary>
        /// Four bytes; true gives a final 0x03 and false 0x00.
        /// </summary>
        public byte[] touchPanelDataTransmitEnable4HIDofGTVP(bool enable,out int byteCount)
        {
            byteCount=4;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;
            data[a++]=0x50;
            data[a++]=0x22;
            if(enable) {data[a++]=0x03;}
            else {data[a++]=0x00;}
            return data;
        }
        #endregion

        #region ### character color ### Color
        /// <summary>
        /// Same bytes as characterColor(byte,byte,byte) with the colour's R, G and B; alpha is
        /// dropped.
        /// </summary>
        public byte[] characterColor(System.Drawing.Color col,out int byteCount)
        {
            byteCount=7;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;//	Color depth : 24Bit 
            data[a++]=0x28; 
            data[a++]=0x67;  
            data[a++]=0x50;  
            data[a++]=col.R; 
            data[a++]=col.G;  
            data[a++]=col.B;  
            return data;
        }
        #endregion

        #region /// line, box(fill) pattern drawing ///
        /// <summary>
        /// Cast to a byte as the fifth byte of lineBoxPatternDrawing.
        /// </summary>
        public enum lineBoxMode
        {
            Line=0,
            Box=1,
            BoxFill=2
        }
        public enum penMode
        { 
            off=0,on=1
        }
        /// <summary>
        /// Fourteen bytes: mode and pen bytes, then x1, y1, x2, y2 as 16-bit values, each low byte
        /// first.
        /// </summary>
        public byte[] lineBoxPatternDrawing(lineBoxMode mode,penMode pen,int x1,int y1,int x2,int y2,out int byteCount)
        {
            byteCount=14;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;
            data[a++]=0x28;
            data[a++]=0x64;
            data[a++]=0x11;
            data[a++]=(byte)mode;
            data[a++]=(byte)pen;
            data[a++]=(byte)(x1 & 0xFF);
            data[a++]=(byte)(x1>>8);
            data[a++]=(byte)(y1 & 0xFF);
            data[a++]=(byte)(y1>>8);
            data[a++]=(byte)(x2 & 0xFF);
            data[a++]=(byte)(x2>>8);
            data[a++]=(byte)(y2 & 0xFF);
            data[a++]=(byte)(y2>>8);
            return data;
        }
        #endregion

        #region /// cursor set ///
        /// <summary>
        /// Six bytes; x and y are 16-bit values written low byte first, for example x = 300 becomes
        /// 2C 01.
        /// </summary>
        public byte[] cursorSet(int x,int y,out int byteCount)
        {
            byteCount=6;
            byte[] data=new byte[byteCount];
            int a=0;
            data[a++]=0x1F;
            data[a++]=0x24;
            data[a++]=(byte)(x & 0xFF);
            data[a++]=(byte)(x>>8);
            data[a++]=(byte)(y & 0xFF);
            data[a++]=(byte)(y>>8);
            return data;
        }
        #endregion

        #region // clear diaplay //  Clear screen 
        /// <summary>
        /// Returns the single byte 0x0C, the same as ClearScreen.
        /// </summary>
        public byte[] displayClear(out int bytecount) 
        {
            bytecount=1;
            return new byte[]{0x0C};
        }
        #endregion

        #region <RealtimeBitImageDsiplay <width,height>
        /// <summary>
        /// Width and height are 16-bit values, low byte first. The last byte comes from colorDepth
        /// rather than an argument, so setParameters or setResolution must have set it for the
        /// intended format.
        /// </summary>
        public byte[] RealtimeBitImageDsiplay(int width,int height,out int bytecount) 
        {
            bytecount=9;
            byte[] data=new byte[bytecount];
            int a=0;
            data[a++]=0x1F;
            data[a++]=0x28;
            data[a++]=0x66;
            data[a++]=0x11;
            data[a++]=(byte)(width & 0xFF);
            data[a++]=(byte)(width >> 8);
            data[a++]=(byte)(height &0xFF);
            data[a++]=(byte)(height >> 8);
            // 0x90 and 0x98 are the values of imageFormat.Color16 and Color24. Only a depth of
            // exactly 16 picks 0x90; 24, 0 or any other value gives 0x98.
            switch(this.colorDepth)
            {
                case 16:data[a++]=0x90;break;
                case 24:data[a++]=0x98;break;
                default:data[a++]=0x98;break;
            }
            return data;
        }
        #endregion

        #region <RAMBitImageDefinitionHeader (address,size)>
        /// <summary>
        /// Address and size are three bytes each, low byte first, so bits above 23 are dropped; for
        /// example size 0x012345 becomes 45 23 01.
        /// </summary>
        public byte[] RAMBitImageDefinitionHeader(int address,int size,out int bytecount) 
        {
            bytecount=10;
            byte[] data=new byte[bytecount];
            int a=0;
            data[a++]=0x1F;
            data[a++]=0x28;//  (
            data[a++]=0x66;//  f
            data[a++]=0x01;
            data[a++]=(byte)address;	// add0 
            data[a++]=(byte)(address>>8); // add1  
            data[a++]=(byte)(address>>16);  // add2
            data[a++]=(byte)size; // size0 
            data[a++]=(byte)(size>>8); // size1
            data[a++]=(byte)(size>>16); // size2
            return data;
        }
        #endregion

        #endregion <------------Method------------>
    }
}
