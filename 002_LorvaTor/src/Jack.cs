/*
 * Static helpers shared by the serial code: a millisecond tick that RS232 uses for its timeouts, a
 * CRC16, and hex and text conversions of received bytes. There are also loaders that build a
 * firmware image in the shared FlashBuf and report its used length in PeakAddr.
 * ConvertHexFileToBin clears the buffer and fills it from Intel HEX records. ConvertAsmFileToBin
 * writes ORG/DB text over whatever is already there, so InitFlashBuffer comes first when a blank
 * image is wanted. CheckHexFileFormat only verifies record checksums and leaves FlashBuf and
 * PeakAddr untouched.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

public class Jack
{

    static public int GetCPUFrequency()
    {
        // OpenSubKey returns null when the key is absent, and the next line then throws
        // NullReferenceException.
        RegistryKey processor_name = Registry.LocalMachine.OpenSubKey(@"HARDWARE\DESCRIPTION\System\CentralProcessor\0");
        object obj = processor_name.GetValue("~MHz");
        processor_name.Close();
        // The unboxing cast needs the stored value to be a 32-bit integer; any other registry type
        // throws InvalidCastException.
        return (int)obj;
    }

    // CRC Check  //
    // Para : buf byte array for CRC check 
    //      : offset of bye buffer 
    //      : length of byte buffer 
    // Return :
    //
    public static UInt16 CRC16(byte[] buf, int offset, int len)
    {
        // The register starts at all ones. Every byte is folded into its low 8 bits and then
        // shifted right eight times.
        UInt16 CRC = 0xFFFF;
        // The loop runs len+1 times: the len data bytes from offset, then one extra zero byte
        // folded into the CRC when k reaches offset + len.
        for (int k = offset; k < offset + len + 1; k++)
        {
            byte bb;

            // Indexing stops at offset + len - 1, so buf must hold at least that many bytes past
            // offset.
            if (k == offset + len)
                bb = 0x00;
            else
                bb = buf[k];

            CRC = (UInt16)(bb ^ CRC);

            for (UInt16 i = 0; i < 8; i++)
            {
                // This tests the bit that the shift is about to drop; when it is 1, the reflected
                // polynomial 0xA001 is XORed in after the shift.
                if ((CRC % 2) == 1)
                {
                    CRC = (UInt16)((CRC >> 1) ^ 0xA001);
                }
                else
                {
                    CRC = (UInt16)(CRC >> 1);
                }
            }
        }
        return CRC;
    }

    // １ms/cnt
    public static Int32 GetTick_ms()
    {
        // Ticks count 100 ns units, so dividing by 10000 gives milliseconds. The cast keeps only
        // the low 32 bits, so the value wraps roughly every 49.7 days and can be negative.
        return (Int32)(DateTime.Now.Ticks / 10000);
    }


    // Get elapse time 
    // Para : starting time
    // Return : elapse time (ms)
    public static Int32 CalTick_ms(Int32 Tick1)
    {
        // A negative difference, as when the 32-bit count wraps between the two reads, is replaced
        // by its bitwise complement, which is -Tick2 - 1; for example, -5 becomes 4.
        Int32 Tick2 = (Int32)(DateTime.Now.Ticks / 10000) - Tick1;
        if (Tick2 < 0)
            Tick2 = ~Tick2;
        return Tick2;
    }
    /// <summary>
    /// Each byte becomes two uppercase hex digits plus "H ", so {0x0A, 0xFF} gives "0AH FFH ". An
    /// empty array gives "".
    /// </summary>
    public static String ByteArrayToHexString(byte[] data)
    {
        String Buffer = "";
        foreach (byte bb in data)
            Buffer = Buffer + bb.ToString("X2") + "H ";

        return Buffer.ToUpper();
    }

    public static String ByteArrayToTextString(byte[] data)
    {
        return System.Text.Encoding.GetEncoding("ascii").GetString(data);
    }


    public static byte[] HexStringToByteArray(String s)
    {
        // After the spaces are removed, each pair of characters is parsed as one base-16 byte, so
        // "0A FF" gives {0x0A, 0xFF}. An odd digit count makes the last Substring throw.
        s = s.Replace(" ", "");
        byte[] buffer = new byte[s.Length / 2];
        for (int i = 0; i < s.Length; i += 2)
            buffer[i / 2] = Convert.ToByte(s.Substring(i, 2), 16);
        return buffer;
    }

    public static bool CheckHexFileFormat(String fPath)
    {
        String line, str_value;
        int i, j, str_len, sum;
        long code_offset;
        String note = "*** File Informations ***";

        try
        {
            using (System.IO.StreamReader Hex_File = new System.IO.StreamReader(fPath))
            {
                while ((line = Hex_File.ReadLine()) != null)
                {
                    str_len = 0;
                    // An empty line has no first character, so Substring throws and the catch
                    // below returns false.
                    switch (line.Substring(0, 1))
                    {
                        case ":":
                            str_len = Convert.ToInt32(line.Substring(7, 2), 16);
                            j = Convert.ToInt32(line.Substring(1, 2), 16);
                            code_offset = Convert.ToInt32(line.Substring(3, 4), 16);
                            str_value = "";
                            sum = 0;
                            // A record holds j data bytes plus the count, two address bytes, the
                            // type and the checksum, which makes j + 5 bytes. Their sum must be 0
                            // mod 256; for ":00000001FF" the sum is 0x100, so the record passes.
                            for (i = 0; i < j + 5; i++)
                            {
                                str_value = line.Substring((i * 2) + 1, 2);
                                sum += Convert.ToInt32(str_value, 16);
                            }
                            if ((sum & 0xff) != 0)
                                return false;
                            break;

                        // Lines starting with whitespace are accepted without any check.
                        case " ":
                            break;
                        case "\t":
                            break;
                        case "\n":
                            break;
                        case "\r":
                            break;

                        default:
                            MessageBox.Show("Hex File Error... ???", note, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                    }
                }
            }
            return true;
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message, note, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }
    }


    /// <summary>
    /// FlashBuf is the shared image that all the loaders write to. PeakAddr is the address just
    /// past the data written; addresses beyond the array make a loader throw and return false.
    /// </summary>
    public static byte[] FlashBuf = new byte[2250000];
    public static long PeakAddr = 0;


    public static bool ConvertHexFileToBin(String fPath)
    {
        String note = "*** File Informations ***";

        String line;
        String str_value = "";

        int i, str_len = 0, cmd;
        long Lo_Addr = 0, Hi_Addr = 0, offset = 0;
        // Both are reset first, so each call builds the image from a blank, all-0xFF buffer.
        PeakAddr = 0;

        for (i = 0; i < FlashBuf.Length; i++)
            FlashBuf[i] = 0xff;

        try
        {
            using (System.IO.StreamReader Hex_File = new System.IO.StreamReader(fPath))
            {
                while ((line = Hex_File.ReadLine()) != null)
                {
                    cmd = 0;
                    // Lines not starting with ':' are skipped, and checksums are not checked here.
                    // A short line throws in Substring and ends the load with false.
                    if (line.Substring(0, 1) == ":")
                    {
                        str_len = Convert.ToInt32(line.Substring(1, 2), 16);
                        Lo_Addr = Convert.ToInt32(line.Substring(3, 4), 16);
                        cmd = Convert.ToInt32(line.Substring(7, 2), 16);
                        str_value = line.Substring(9, str_len * 2); // pasing for target data...
                        switch (cmd)
                        {
                            case 0:
                                // offset =  HighAddr + LowAddr ...
                                offset = Hi_Addr * 65536 + (Lo_Addr & 0xffff);
                                for (i = 0; i < str_len; i++)
                                {
                                    FlashBuf[offset + i] = (Byte)Convert.ToInt32(str_value.Substring(i * 2, 2), 16);
                                }
                                // PeakAddr only grows: a 16-byte record at 0x100 raises it to
                                // 0x110 unless it is already higher.
                                offset += str_len;
                                if (offset > PeakAddr)
                                    PeakAddr = offset;
                                break;
                            case 1:
                                // The end-of-file record stops reading. Record types other than 0,
                                // 1 and 4 are ignored.
                                return true;
                            case 4:
                                // Convert Offset address  -->  Hi_Addr...
                                Hi_Addr = Convert.ToInt32(line.Substring(9, 4), 16);
                                break;
                        }
                    }
                }
            }
            // A file with no type 1 record also counts as success once every line has been read.
            return true;
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message, note, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }
    }

    /// <summary>
    /// This resets the buffer in the same way as the start of ConvertHexFileToBin.
    /// ConvertAsmFileToBin writes into FlashBuf without clearing it first.
    /// </summary>
    public static void InitFlashBuffer()
    {
        for (int i = 0; i < FlashBuf.Length; i++)
                FlashBuf[i] = 0xff;
        PeakAddr = 0;
    }


    /// <summary>
    /// This writes bytes from Tx_Addr, which starts at addr, and follows .INCLUDE lines
    /// recursively, sharing the same buffer.
    /// </summary>
    public static bool ConvertAsmFileToBin(String fName, long addr)
    {
        String note = "*** File Informations ***";
        String line;

        String str_value = "";
        int RowCnt = 0;
        long Tx_Addr = addr;
        string Input_fName;
        string Asm_Dir;

        // Included names are resolved against this file's directory.
        Asm_Dir = new System.IO.FileInfo(fName).DirectoryName + @"\";
        try
        {
            using (System.IO.StreamReader Asm_File = new System.IO.StreamReader(fName))
            {
                while ((line = Asm_File.ReadLine()) != null)
                {
                    str_value = "";
                    RowCnt++;

                    // Get rid of comment  //
                    if (line.IndexOf(";") >= 0)
                    {
                        line = line.Substring(0, line.IndexOf(";"));
                    }
                    line = line.Trim();

                    // judge  !!
                    if (line.ToUpper().IndexOf("ORG") >= 0)
                        str_value = "ORG";
                    // The keywords are found as substrings of the whole line and tested in order,
                    // so a later match overrides an earlier one. A line with both ORG and DB is
                    // taken as DB. Lines with no keyword emit nothing.
                    if (line.ToUpper().IndexOf("DB") >= 0)
                        str_value = "DB";
                    if (line.ToUpper().IndexOf(".INCLUDE") >= 0)
                        str_value = "INC";

                    // Conver              //
                    switch (str_value)
                    {
                        case "ORG":
                            // The rest of the line after ORG, so a label may come before it.
                            line = line.Substring(line.ToUpper().IndexOf("ORG") + 3);
                            line = line.Trim();
                            // The text is cut at the first H and always parsed as hex: "ORG 1000H"
                            // and "ORG 1000" both give 0x1000.
                            if (line.ToUpper().IndexOf("H") >= 0)
                            {
                                line = line.Substring(0, line.ToUpper().IndexOf("H"));
                            }
                            Tx_Addr = Convert.ToInt32(line, 16);
                            break;

                        case "DB":
                            line = line.Substring(line.ToUpper().IndexOf("DB") + 2);
                            line = line.Trim();
                            for (; ; )
                            {
                                bool bck = false;
                                string Sub1;
                                if (line.IndexOf(",") >= 0)
                                    Sub1 = line.Substring(0, line.IndexOf(","));
                                else
                                    Sub1 = line;
                                // Numbers ending in H or starting with 0X are read as hex, quoted
                                // text as Big5 bytes, and anything else as decimal. Keywords and
                                // hex are read in any case; quoted text is kept as written.
                                if (Sub1.ToUpper().IndexOf("H") >= 0 && Sub1.IndexOf("\"") < 0)
                                {
                                    // "0FFH" is cut to "0FF" and gives 255. The byte cast keeps
                                    // the low 8 bits, so wider values wrap.
                                    Sub1 = Sub1.Substring(0, Sub1.ToUpper().IndexOf("H"));
                                    FlashBuf[Tx_Addr++] = (Byte)Convert.ToInt32(Sub1, 16);
                                    bck = true;
                                }
                                else if (Sub1.ToUpper().IndexOf("0X") >= 0 && Sub1.IndexOf("\"") < 0)
                                {
                                    // Convert.ToInt32 with base 16 accepts the 0x prefix, so
                                    // "0x1F" gives 31.
                                    FlashBuf[Tx_Addr++] = (Byte)Convert.ToInt32(Sub1, 16);
                                    bck = true;
                                }
                                else if (Sub1.IndexOf("\"") >= 0)
                                {
                                    int Idx = Sub1.IndexOf("\"");
                                    Sub1 = Sub1.Substring(Idx + 1, Sub1.Length - Idx - 1);
                                    if (Sub1.IndexOf("\"") <0)
                                    {
                                        bck = false;
                                        break;
                                    }
                                    Sub1 = Sub1.Substring(0, Sub1.IndexOf("\""));

                                    // not ascii 
                                    byte[] btemp = System.Text.Encoding.GetEncoding("Big5").GetBytes(Sub1);
                                    // Big5 can give two bytes per character, so the address
                                    // advances by the encoded length, not by the character count.
                                    btemp.CopyTo(FlashBuf, Tx_Addr);
                                    Tx_Addr += btemp.Length;
                                    bck = true;
                                }
                                else
                                {
                                    // The cast keeps the low 8 bits, so 300 is stored as 44.
                                    FlashBuf[Tx_Addr++] = (Byte)Convert.ToInt32(Sub1, 10);
                                    bck = true;
                                }

                                if (bck == false)
                                {
                                    string aa = " The data format error !!\r\n";
                                    aa += "File Name: " + fName + "\r\n";
                                    aa += "Line Cnt: " + RowCnt.ToString();
                                    MessageBox.Show(aa, note,
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return false;
                                }

                                //  管理 line arguments byte
                                int ix = line.IndexOf(",");
                                if (ix < 0) break;
                                line = line.Substring(ix + 1, line.Length - ix - 1);
                            }

                            break;

                        case "INC":
                            line = line.Substring(line.ToUpper().IndexOf(".INCLUDE") + 8);
                            line = line.Trim();
                            Input_fName = Asm_Dir;
                            Input_fName += line;

                            if (ConvertAsmFileToBin(Input_fName, Tx_Addr) == false)
                                return false;

                            // The nested call sets PeakAddr to its own final write address, so
                            // writing continues right after the included file's data.
                            Tx_Addr = PeakAddr;
                            break;
                    }
                }
                // PeakAddr becomes the last write position, not the highest. An ORG to a lower
                // address near the end of the file therefore lowers it.
                PeakAddr = Tx_Addr;
            }
            return true;
        }
        catch (Exception ex)
        {
            // Any parse, path or index failure, including one in an included file, ends the load
            // here with false.
            MessageBox.Show(ex.Message, note,
                MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }
    }
}
