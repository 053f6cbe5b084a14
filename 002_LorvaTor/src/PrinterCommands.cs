/*
 * Sends printer commands through the RS232 helper and interprets the replies: it finds a working
 * baud rate, reads identity strings, and drives setup and flash read, write and erase operations.
 * Every flash-family method first calls SendFlashRequest, which clears the receive buffer,
 * switches to text mode and waits for a reply containing OK. Only after that does the method send
 * its own frame. Multi-byte addresses and counts go out low byte first. Failures come back as null
 * or false, and the write and erase paths also report through message boxes and, for font loads,
 * the shared ShowStatus label.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

public class PrinterCommands
{
    #region **************指令常量
    //Read Setup
    public static byte[] ReadPrinterModelId = { 0x1D, 0x69, 0x01};
    public static byte[] ReadTypeId = { 0x1D, 0x69, 0x02};
    public static byte[] ReadRomId = { 0x1D, 0x69, 0x03};
    public static byte[] ReadFirmwareVersion = { 0x1D, 0x69, 0x41};
    public static byte[] ReadManufacturer = { 0x1D, 0x69, 0x42};
    public static byte[] ReadPrinterName = { 0x1D, 0x69, 0x43};
    public static byte[] ReadSerialNumber = { 0x1D, 0x69, 0x44};
    public static byte[] ReadKanjiFontId = { 0x1D, 0x69, 0x45};
    /// <summary>
    /// Sent as a string even though RealTimeRequestPrinter1 switches the port to hex mode before
    /// writing it.
    /// </summary>
    public const string DspSetupRequest = "\u001D\u0000";
    //Flash
    public const string comFlashRequest = "\u001FFR";
    /// <summary>
    /// SendFlashRequest and SetPrinterToHyperLink send these strings directly, while the
    /// frame-building methods below spell their prefix bytes out one by one instead.
    /// </summary>
    public const string comFlashRestart = "\u001FF@";
    public const string comFlashMcuPageLim = "\u001FFZ";
    public const string comFlashMcuPageWrite = "\u001FFM";
    public const string comFlashMcuPageRead = "\u001FFO";
    public const string comDisplayMessage = "\u001FFD";
    public const string comFlashHyperLink = "\u001FFB\x03";
    public const string comFlashTripErase = "\u001FFtE";
    public const string comFlashTripWrite = "\u001FFs";
    public const string comFlashReadTripIndex = "\u001FFt0";
    public const string comFlashReadTripHead = "\u001FFt1";
    public const string comFlashReadTripPf = "\u001FFt2";
    public const string comFlashReadTripCut = "\u001FFt3";
    //Setup
    public const string comSetupErase = "\u001FFN\0";
    //Display
    public const string DisplayClear = "\u000C";
    public const string DisplayModelId = "\u001DJ\u0001";
    public const string DisplayTypeId = "\u001DJ\u0002";
    public const string DisplayRomId = "\u001DJ\u0003";
    public const string DisplayHwVer = "\u001DJ@";
    public const string DisplayFwVer = "\u001DJA";
    public const string DisplayMakerId = "\u001DJB";
    public const string DisplayModelName = "\u001DJC";
    public const string DisplayFontId = "\u001DJE";
    //Page Mode
    public const string PageOn = "\x1B\x02";
    public const string PagePrn = "\x1B\x03";
    #endregion

    #region **************列印機模式擷取
    //使用Print1指針取得代碼
    public static byte RealTimeRequestPrinter1()
    {
        // Stays 0 when no byte arrives, so callers cannot tell silence from a printer that answers
        // 0.
        byte Result = 0;
        // The receive timeout is shared RS232 state, so it is saved here and restored right after
        // the one-byte read.
        int SavedWaitTime = RS232.RxStartWaitTimeOut;
        RS232.ClearReceiveBuffer();
        RS232.SetDataModeHex();
        RS232.WriteString(DspSetupRequest);
        // The timeout scales inversely with CpuSpeed: with CpuSpeed 1000 it is 250, and with 5000
        // it would be 50, which the next line raises to the floor of 100.
        RS232.RxStartWaitTimeOut = 250000 / CpuSpeed; //延遲5ms?等待不到250us??
        if (RS232.RxStartWaitTimeOut < 100) RS232.RxStartWaitTimeOut = 100; //10MHz
        byte[] Snd = RS232.CheckRxBufferToArrayCheckEndByCnt(1);
        RS232.RxStartWaitTimeOut = SavedWaitTime;
        if (Snd.Length > 0) Result = Snd[0];
        return Result;
    }
    //使用切換鮑率射後端機器
    public static int AutoBaudrateToPrinter()
    {
        // Rates are tried in this order, and the first one that yields a recognised status byte
        // wins.
        int[] BaudRates = { 9600,                  //MP-T80               正確
                        115200,               //SMX/SMX2             正確 
                        19200,                //917/917LAN           正確 
                        38400};               //918                  正確
        int Result = 0;
        // Suppresses RS232 message boxes while probing, since wrong rates are expected to fail; it
        // is set back to true afterwards regardless of its earlier value.
        RS232.MsgBoxDisplay = false;
        int i;
        for (i = 0; i < BaudRates.Length; i++)
        {
            Result = BaudRates[i];
            RS232.SetPortBaudRate(Result);
            System.Threading.Thread.Sleep(10);
            byte ES = RealTimeRequestPrinter1();
            // Only these three status values count as a match; any other byte, including 0 for no
            // reply, moves on to the next rate.
            if (ES == 22 || ES == 30 || ES == 26)
                break;
        }
        // When every rate fails, 0 is returned, but the port stays set to the last rate tried,
        // 38400.
        if (i == BaudRates.Length) Result = 0;
        RS232.MsgBoxDisplay = true;
        return Result;
    }
    //讀出列印機名稱
    public static string InquirePrinterName()
    {
        string str = "";
        RS232.ClearReceiveBuffer();
        RS232.SetDataModeText();
        byte[] Cmd = ReadPrinterName;
        RS232.WriteByte(Cmd, 0, Cmd.Length);
        str = RS232.CheckRxBufferToStringCheckEndByNull();
        if (str == null) return null;
        // Drops the first and last characters, then the one at index 2: for example "xAB-CDy"
        // becomes "AB-CD" and then "ABCD".
        str = str.Substring(1, str.Length - 2);
        str = str.Substring(0, 2) + str.Substring(3, str.Length - 3);
        return str;
    }
    //讀出列印機ID
    public static string InquirePrinterId()
    {
        string str = "";
        RS232.ClearReceiveBuffer();
        RS232.SetDataModeHex();
        byte[] Cmd = ReadPrinterModelId;
        RS232.WriteByte(Cmd, 0, Cmd.Length);
        str = RS232.CheckRxBufferToStringCheckEndByNull();
        if (str == null) return null;
        // Drops the final character of the reply.
        return str.Substring(0, str.Length - 1);
    }
    #endregion

    #region **************Flash燒錄操作

    //送出Flash功能,[U]寫入準備
    public static bool SendFlashRequest()
    {
        RS232.ClearReceiveBuffer();
        RS232.SetDataModeText();
        RS232.WriteString(comFlashRequest);
        string ResultStr = RS232.CheckRxBufferToStringCheckEndByNull();
        if (ResultStr == null) { return false; }
        // Success only needs OK somewhere in the reply, matched case-insensitively through
        // ToUpper.
        if (ResultStr.ToUpper().IndexOf("OK") < 0) { return false; }
        return true;
    }
    // **** Setup/Font Load ****
    // 設定資料下載/字型下載
    public static bool SetPrinterToHyperLink()
    {
        if (!SendFlashRequest()) return false;
        // No reply is read for this command; the method then sleeps 50 ms and reports true without
        // checking the printer's answer.
        RS232.WriteString(comFlashHyperLink);
        System.Threading.Thread.Sleep(50);
        return true;
    }
    //測試列印出Once
    public static bool SendTestPrintSpecOnce()
    {
        // Skips the flash handshake and reads no reply, so true only means the bytes were handed
        // to RS232.
        byte[] Cmd = StarCom.ExecuteSelfTest;
        RS232.WriteByte(Cmd, 0, Cmd.Length);
        System.Threading.Thread.Sleep(50);
        return true;
    }
    //Flash Read/Write
    public static bool SendSetupErase()
    {
        // The handshake is repeated for every setup operation, so one erase costs two
        // request/response exchanges.
        if (!SendFlashRequest()) return false;
        // Clearing again discards anything that followed the OK reply, so the erase answer is read
        // on its own.
        RS232.ClearReceiveBuffer();
        RS232.SetDataModeText();
        RS232.WriteString(comSetupErase);
        string strReport = RS232.CheckRxBufferToStringCheckEndByNull();
        if (strReport == null)
        {
            MessageBox.Show("Printer no Answer ???", "*** Setup Informations ***", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return false;
        }
        else if (strReport.ToUpper().IndexOf("OK") < 0)
        {
            MessageBox.Show("Setup Erase Lock ??", "*** Setup Informations ***", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return false;
        }
        return true;
    }
    public static bool SendSetupWrite(byte[] sb)
    {
        if (!SendFlashRequest()) return false;
        byte[] Write = new byte[sb.Length + 4];
        Write[0] = 0x1F;
        Write[1] = (byte)'F';
        Write[2] = (byte)'N';
        // The length field is a single byte, so only the low 8 bits of sb.Length are sent; the
        // whole array is still copied after the 4-byte header.
        Write[3] = (byte)(sb.Length);
        Array.Copy(sb, 0, Write, 4, sb.Length);
        RS232.WriteByte(Write, 0, Write.Length);
        // Relies on SendFlashRequest having left the port in text mode with a cleared buffer.
        string strReport = RS232.CheckRxBufferToStringCheckEndByNull();
        if (strReport == null)
        {
            MessageBox.Show("Printer no Answer ???", "*** Setup Informations ***", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return false;
        }
        else if (strReport.ToUpper().IndexOf("OK") < 0)
        {
            MessageBox.Show(strReport, "*** Setup Informations ***", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return false;
        }
        return true;
    }
    public static byte[] SendSetupRead()
    {
        if (!SendFlashRequest()) return null;
        byte[] Write = new byte[3];
        Write[0] = 0x1F;
        Write[1] = (byte)'F';
        Write[2] = (byte)'O';
        RS232.WriteByte(Write, 0, Write.Length);
        // Asks RS232 for 64 bytes; what a short or missing reply yields depends on that helper.
        return RS232.CheckRxBufferToArrayCheckEndByCnt(64);
    }
    //Font Load
    #region ***** Font Load *****
    //列印機FLASH的讀取FF指令
    public static byte[] SendSpiFlashPageRead(int FlashAddr, int Count)
    {
        if (!SendFlashRequest()) return null;
        byte[] Write = new byte[8];
        // Frame layout: three prefix bytes, a 24-bit address low byte first, then a 16-bit count
        // low byte first. FlashAddr 0x012345 with Count 256 gives 45 23 01 00 01 after the prefix,
        // and any bits above those widths are dropped.
        Write[0] = 0x1F; Write[1] = (byte)'F'; Write[2] = (byte)'r'; Write[3] = (byte)FlashAddr;
        Write[4] = (byte)(FlashAddr >> 8); Write[5] = (byte)(FlashAddr >> 16);
        Write[6] = (byte)Count; Write[7] = (byte)(Count >> 8);
        RS232.WriteByte(Write, 0, Write.Length);
        // This timeout is not restored, so it stays in force for later RS232 reads until something
        // else changes it.
        RS232.RxStartWaitTimeOut = 3000;
        return RS232.CheckRxBufferToArray();
    }
    //列印機FLASH的寫入FF指令
    public static bool SendSpiFlashPageWrite(byte[] fb, int FlashAddr, int Count)
    {
        if (!SendFlashRequest()) return false;
        // Uses the same header as the page read, with Count bytes from the start of fb appended;
        // fb must hold at least Count bytes or Array.Copy throws.
        byte[] Write = new byte[Count + 8];
        Write[0] = 0x1F; Write[1] = (byte)'F'; Write[2] = (byte)'p'; Write[3] = (byte)FlashAddr;
        Write[4] = (byte)(FlashAddr >> 8); Write[5] = (byte)(FlashAddr >> 16);
        Write[6] = (byte)Count; Write[7] = (byte)(Count >> 8);
        Array.Copy(fb, 0, Write, 8, Count);
        RS232.WriteByte(Write, 0, Write.Length);
        string strReport = RS232.CheckRxBufferToStringCheckEndByNull();
        if (strReport == null)
        {
            // ShowStatus is dereferenced directly here, so it must be assigned before any
            // font-load write runs.
            ShowStatus.ForeColor = Color.Red;
            ShowStatus.Text = "Printer no Answer ???";
            MessageBox.Show("Printer no Answer ???", "*** Font Load Informations ***", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return false;
        }
        else if (strReport.ToUpper().IndexOf("OK") < 0)
        {
            ShowStatus.ForeColor = Color.Red;
            ShowStatus.Text = strReport;
            MessageBox.Show(strReport, "*** Font Load Informations ***", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return false;
        }
        return true;
    }
    //列印機FLASH的Erase區塊指指令(32Kbytes)
    public static bool SendSpiFlashSectorErase(int FlashAddr)
    {
        if (!SendFlashRequest()) return false;
        byte[] Write = new byte[6];
        // Sends only the 24-bit address with no count field, giving a 6-byte frame.
        Write[0] = 0x1F; Write[1] = (byte)'F'; Write[2] = (byte)'e'; Write[3] = (byte)FlashAddr;
        Write[4] = (byte)(FlashAddr >> 8); Write[5] = (byte)(FlashAddr >> 16);
        RS232.WriteByte(Write, 0, Write.Length);
        string strReport = RS232.CheckRxBufferToStringCheckEndByNull();
        if (strReport == null)
        {
            ShowStatus.ForeColor = Color.Red;
            ShowStatus.Text = "Printer no Answer ???";
            MessageBox.Show("Printer no Answer ???", "*** Font Load Informations ***", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return false;
        }
        else if (strReport.ToUpper().IndexOf("OK") < 0)
        {
            ShowStatus.ForeColor = Color.Red;
            ShowStatus.Text = strReport;
            MessageBox.Show(strReport, "*** Font Load Informations ***", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return false;
        }
        return true;
    }
    #endregion
    //讀取檔案內容
    public static byte[] ReadByteArrayFromFile(string fileName)
    {
        try
        {
            byte[] Data = null;
            FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            BinaryReader br = new BinaryReader(fs);
            // The length comes from FileInfo and is cast to int for ReadBytes.
            long Length = new FileInfo(fileName).Length;
            Data = br.ReadBytes((int)Length);
            br.Close();
            fs.Close();
            return Data;
        }
        catch (Exception ex)
        {
            // Any exception, such as a missing file, is shown to the user and turned into a null
            // result.
            MessageBox.Show(ex.Message, "File Status", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return null;
        }
    }
    #endregion

    #region ***Trip讀出資料***
    public static uint TripIndex = 0;
    public static uint TripHead = 0;
    public static uint TripPf = 0;
    public static uint TripCut = 0;

    /// <summary>
    /// These read commands differ only in their fifth byte.
    /// </summary>
    public static byte[] ReadData_Dip1 = { 0x1D, 0x67, 0x56, 0x00, 0x01, 0x00 };
    public static byte[] ReadData_Dip2 = { 0x1D, 0x67, 0x56, 0x00, 0x02, 0x00 };
    public static byte[] ReadSensorValue_Vin = { 0x1D, 0x67, 0x56, 0x00, 0x0B, 0x00 };
    public static byte[] ReadSensorValue_Cover = { 0x1D, 0x67, 0x56, 0x00, 0x0C, 0x00 };
    public static byte[] ReadSensorValue_HdTemp = { 0x1D, 0x67, 0x56, 0x00, 0x0D, 0x00 };
    public static byte[] ReadSensorValue_Pe = { 0x1D, 0x67, 0x56, 0x00, 0x0E, 0x00 };
    public static byte[] ReadSensorValue_Pne = { 0x1D, 0x67, 0x56, 0x00, 0x0F, 0x00 };
    public static byte[] ReadSensorValue_If = { 0x1D, 0x67, 0x56, 0x00, 0x10, 0x00 };

    public static byte[] ReadData_ExtFlashId = { 0x1D, 0x67, 0x56, 0x00, 0x1E, 0x00 };
    public static byte[] ReadData_ExtSramId = { 0x1D, 0x67, 0x56, 0x00, 0x1F, 0x00 };
    #endregion

    #region ***系統變數***
    /// <summary>
    /// Evaluated once when the class is first used; RealTimeRequestPrinter1 divides by it to size
    /// its reply timeout.
    /// </summary>
    public static int CpuSpeed = Jack.GetCPUFrequency(); //CPU系統時脈
    /// <summary>
    /// The font-load write and erase methods write red error text to this label, so a caller must
    /// set it before using them.
    /// </summary>
    public static ToolStripLabel ShowStatus; //狀態顯示Label
    #endregion 系統變數
}
