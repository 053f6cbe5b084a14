/*
 * Reads an Intel HEX file line by line, first to validate it and then to unpack it into the shared
 * flash image gDataBfr. CheckPicBootHexFileFormat checks that every ':' record's bytes sum to zero
 * modulo 256 and that no line starts with an unexpected character. ConvertPicBootHexFile fills
 * gDataBfr with 0xFF, copies data records whose extended linear address lies in 0x1D00 to 0x1D08,
 * and leaves the highest written address in gPeakAddr. The programming and verify code later uses
 * that address to size the transfer. Errors are reported by message box and a false return.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

public partial class PicBoot
{
    //-------------------------------------------------
    // Check the HEX file data.
    //
    public static bool CheckPicBootHexFileFormat(string fPath, ToolStripLabel tsl)
    {
        string b;
        int bCalc = 0;
        int ByteCnt = 0;
        int ADType;
        long Offset = 0;

        try
        {
            using (StreamReader Fs = new StreamReader(fPath))
            {
                while ((b = Fs.ReadLine()) != null)
                {
                    ADType = 0;
                    // An empty line makes Substring(0, 1) throw, which lands in the catch block
                    // and returns false; lines starting with a space, tab or line break are
                    // skipped.
                    switch (b.Substring(0, 1))
                    {
                        case ":":
                            ADType = Convert.ToInt32(b.Substring(7, 2), 16);
                            ByteCnt = Convert.ToInt32(b.Substring(1, 2), 16);
                            Offset = Convert.ToInt32(b.Substring(3, 4), 16);

                            String tmp = "";
                            bCalc = 0;
                            // A record holds ByteCnt + 5 bytes (count, two address bytes, type,
                            // data, checksum), each two hex digits starting at 1 + 2*i; for
                            // ':0100000012ED' the sum 0x13 + 0xED is 0x100, so the low byte is 0.
                            for (int i = 0; i < ByteCnt + 5; i++)
                            {
                                tmp = b.Substring(2 * i + 1, 2);
                                bCalc += Convert.ToInt32(tmp, 16);
                            }

                            // A single bad checksum rejects the whole file, with no message or
                            // label change.
                            if ((bCalc & 0xff) != 0) return false;
                            break;
                        case " ":
                        case "\t":
                        case "\n":
                        case "\r":
                            break;
                        default:
                            tsl.ForeColor = Color.Red;
                            tsl.Text = "Hex File Error... ???";
                            MessageBox.Show("Hex File Error... ???", "*** PicBoot Informations ***", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                    }
                }
            }
            return true;
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message, "File Status", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }
    }

    //-------------------------------
    // Convert a Hex file to Binary.
    //
    public static bool ConvertPicBootHexFile(string fPath)
    {
        string buf;
        string buf1;
        int ByteCnt = 0;
        int ADType;
        long Offset = 0;
        long AdPtr = 0;
        long MPtr = 0;
        long Bptr;

        gPeakAddr = 0;
        // Bytes the file does not cover stay 0xFF, which PicBootProgram treats as blank.
        for (Bptr = 0; Bptr < gDataBfr.Length; Bptr++) gDataBfr[Bptr] = 0xff;

        try
        {
            using (StreamReader Fs = new StreamReader(fPath))
            {
                while ((buf = Fs.ReadLine()) != null)
                {
                    ADType = 0;
                    if (buf.Substring(0, 1) == ":")
                    {
                        ByteCnt = Convert.ToInt32(buf.Substring(1, 2), 16);
                        Offset = Convert.ToInt32(buf.Substring(3, 4), 16);
                        ADType = Convert.ToInt32(buf.Substring(7, 2), 16);
                        buf1 = buf.Substring(9, 2 * ByteCnt);

                        switch (ADType)
                        {
                            case 0:
                                // AdPtr holds the upper 16 address bits from the last type 4
                                // record; data outside this window, including any before the first
                                // type 4 record, are dropped.
                                if (AdPtr >= 0x1D00 && AdPtr <= 0x1D08)
                                {
                                    // With AdPtr 0x1D00 and offset 0x8010, MPtr is 0x1D008010 and
                                    // the data go to gDataBfr index 0x10.
                                    MPtr = AdPtr * 0x10000 + (Offset & 0xffff);
                                    for (Bptr = 0; Bptr < ByteCnt; Bptr++)
                                    {
                                        gDataBfr[MPtr - HexGenFlashProgBase + Bptr] = (byte)Convert.ToInt32(buf1.Substring((int)Bptr * 2, 2), 16);
                                    }
                                    MPtr += ByteCnt;
                                    // gPeakAddr ends one past the highest byte stored.
                                    if (MPtr > gPeakAddr) gPeakAddr = MPtr;
                                }
                                break;
                            case 1:
                                // Lines after the end-of-file record are never read.
                                return true;   // End Of File record
                            case 4:
                                // The type 4 payload is the upper 16 bits of later data addresses;
                                // record types other than 0, 1 and 4 are ignored.
                                AdPtr = (Convert.ToInt32(buf.Substring(9, 4), 16));
                                break;
                        }
                    }
                }
            }
            return true;
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message, "File Status", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }
    }
}
