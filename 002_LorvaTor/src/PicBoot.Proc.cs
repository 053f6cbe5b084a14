/*
 * Implements the host side of a serial bootloader protocol over the RS232 helper: framing and
 * unframing packets, synchronising with the device, and the identify, erase, program, verify,
 * checksum and run commands. Outgoing packets are built by AdjPicBootTxPacketData, which appends a
 * checksum and a 0x04 terminator and escapes special bytes with 0x05. Replies are unescaped by
 * CheckPicBootRxPacketData and then validated by CheckPicBootRxPacketFormat. The program, verify,
 * checksum and run commands are each preceded by a one-shot SetPicBootSync. GetPicBootDeviceId
 * must run before PicBootProgram and PicBootVerify because it sets the flash size they check
 * against, and PicBootMakeCheckSum proceeds only after PicBootVerify has set gVerifyOk.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

public partial class PicBoot
{

    //---------------------------------------------------
    // Write the data has been PicBoot Error.
    //
    public static void WritePicBootErrorToFile(byte[] bb)
    {
        // One packet a line, appended to PicBootError.txt beside the program.
        string fName = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PicBootError.txt");
        System.IO.File.AppendAllText(fName, Jack.ByteArrayToHexString(bb) + Environment.NewLine);
    }

    //---------------------------------------------------
    // Check and exclude 0x05 data
    public static byte[] CheckPicBootRxPacketData(byte[] bb)
    {
        // A 0x05 marks the next byte as literal and is itself dropped, so 55 05 04 04 becomes 55
        // 04 04; a trailing 0x05 with nothing after it disappears.
        bool fEscape = false;
        Queue<byte> tQueue = new Queue<byte> ();
        foreach (byte b in bb)
        {
            if (fEscape)
            {
                fEscape = false;
                tQueue.Enqueue(b);
            }
            else if (b == 0x05) fEscape = true;
            else tQueue.Enqueue(b);
        }
        return tQueue.ToArray();
    }

    //-----------------------------------------------------------------
    // Adjust the transmit data:
    // Calculate the Check_sum.
    // Insert 0x05.    
    //
    public static byte[] AdjPicBootTxPacketData(byte[] bb,int Length)
    {
        int intCheck_Sum = 0;
        Queue<byte> tQueue = new Queue<byte>();

        // The checksum is the two's complement of the byte sum, so data plus checksum sum to zero
        // modulo 256; for 09 00 02 00 the sum 0x0B gives 0xF5, the value hard-coded in
        // GetPicBootDeviceId's request.
        for (int i = 0; i < Length; i++) intCheck_Sum += bb[i];
        intCheck_Sum = ~intCheck_Sum + 1;

        for (int i = 0; i < Length; i++)
        {
            byte txb = bb[i];
            // 0x55, 0x04 and 0x05 each get a 0x05 prefix, the same escape CheckPicBootRxPacketData
            // removes from replies.
            if (txb == 0x55 || txb == 0x04 || txb == 0x05) tQueue.Enqueue(0x05);
            tQueue.Enqueue(txb);
        }

        byte check_sum = (byte)intCheck_Sum;
        // The checksum byte is escaped the same way as data.
        if (check_sum == 0x55 || check_sum == 0x04 || check_sum == 0x05) tQueue.Enqueue(0x05);
        tQueue.Enqueue(check_sum);
        // The final 0x04 is the only unescaped 0x04 in the frame; no leading 0x55 is added here,
        // because SetPicBootSync sends the 'U' separately.
        tQueue.Enqueue(0x04);
        return tQueue.ToArray();
    }

    //--------------------------------------------------
    // CPU reply Data formate Check.
    //
    public static bool CheckPicBootRxPacketFormat(byte[] bb)
    {
        // Expects an already unescaped reply: six 0x55 bytes, a body, a checksum byte at Length-2
        // and 0x04 at Length-1.
        int Length = bb.Length;
        int intCheck_Sum = 0;
        if (Length < 6)
        {
            MessageBox.Show("PicBoot receive data to short ???", "*** PicBoot Informations ***", MessageBoxButtons.OK, MessageBoxIcon.Error);
            WritePicBootErrorToFile(bb);
            return false;
        }
        for (int i = 0; i < 6; i++)
        {
            if (bb[i] != 0x55)
            {
                MessageBox.Show("PicBoot reply Leading code Error ??", "*** PicBoot Informations ***", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
        if (bb[Length - 1] != 0x04)
        {
            MessageBox.Show("PicBoot Ending Code Error ??", "*** PicBoot Informations ***", MessageBoxButtons.OK, MessageBoxIcon.Error);
            WritePicBootErrorToFile(bb);
            return false;
        }
        // Up to three more 0x55 bytes after the six are skipped and left out of the sum; a body of
        // 03 00 sums to 3, so the expected checksum byte is 0xFD.
        int i1 = 6;
        if (bb[i1] == 0x55) i1++;
        if (bb[i1] == 0x55) i1++;
        if (bb[i1] == 0x55) i1++;
        for (int i = i1; i < Length - 2; i++) intCheck_Sum += bb[i];
        intCheck_Sum = ~intCheck_Sum + 1;
        if (bb[Length - 2] != (byte)intCheck_Sum)
        {
            MessageBox.Show("PicBoot Check-Sum Error ???", "*** PicBoot Informations ***", MessageBoxButtons.OK, MessageBoxIcon.Error);
            WritePicBootErrorToFile(bb);
            return false;
        }
        return true;
    }

    //--------------------------------------------------
    // PicBoot Device Synvhronization check (Loop).
    //
    public static bool CheckPicBootSync(ToolStripProgressBar tspb, ToolStripLabel tsl)
    {
        // Makes up to 100 attempts, each sending 'U' (0x55) and succeeding on the first reply that
        // starts with 0x55; the progress bar counts attempts.
        int intTimeOutCnt = 100;
        tspb.Maximum = intTimeOutCnt;
        tspb.Minimum = 0;
        tspb.Value = 0;
        // RS232 message boxes are suppressed while polling and switched back on at every exit.
        RS232.MsgBoxDisplay = false;
        for (int i = 0; i < intTimeOutCnt; i++)
        {
            tspb.Value = i;
            // DoEvents processes pending window messages so the progress bar redraws between
            // attempts.
            Application.DoEvents();
            RS232.ClearReceiveBuffer();
            if (!RS232.WriteString("U"))
            {
                RS232.MsgBoxDisplay = true;
                return false;
            }
            RS232.RxStartWaitTimeOut = 100;
            byte[] bb = RS232.CheckRxBufferToArray();
            if (bb.GetLength(0) > 0 && bb[0] == 0x55)
            {
                RS232.MsgBoxDisplay = true;
                return true;
            }
        }
        tspb.Value = intTimeOutCnt;

        RS232.MsgBoxDisplay = true;
        tsl.ForeColor = Color.Red;
        tsl.Text = "PicBoot Synchronization Error ???";
        MessageBox.Show("PicBoot Synchronization Error ???", "*** PicBoot Informations ***", MessageBoxButtons.OK, MessageBoxIcon.Error);
        return false;
    }

    //------------------------------------------------------
    // PicBoot Device Synvhronization check (Once).
    //
    public static bool SetPicBootSync()
    {
        // Makes one attempt with a wait of 1000 instead of 100. It does not turn MsgBoxDisplay
        // off, but it sets it on when sync fails.
        RS232.ClearReceiveBuffer();
        if (!RS232.WriteString("U")) return false;
        RS232.RxStartWaitTimeOut = 1000;
        byte[] bb = RS232.CheckRxBufferToArray();
        if (bb.Length > 0 && bb[0] == 0x55) return true;
        RS232.MsgBoxDisplay = true;
        MessageBox.Show("PicBoot Synchronization Error ???", "*** PicBoot Informations ***", MessageBoxButtons.OK, MessageBoxIcon.Error);
        return false;
    }

    //------------------------------------------
    // Read Device data.
    //
    public static bool GetPicBootDeviceId()
    {
        // Cleared first, so a failed read leaves gModelName null and gDeviceID 0.
        gModelName = null;
        gDeviceID = 0;
        RS232.ClearReceiveBuffer();
        // Request 0x09 with its checksum 0xF5 and terminator already worked out; none of its bytes
        // needs escaping.
        byte[] tb = new byte[6] { 0x09, 0x00, 0x02, 0x00, 0xf5, 0x04 };
        if (!RS232.WriteByte(tb, 0, tb.Length)) return false;
        byte[] bb = RS232.CheckPicBootDataReceive();
        if (bb == null) return false;
        byte[] cb = CheckPicBootRxPacketData(bb);
        if (!CheckPicBootRxPacketFormat(cb)) return false;
        int Length = cb.Length;
        // Fields are found by counting from the end of the reply: a little-endian 32-bit flash
        // size in Length-18 to Length-15, so bytes 00 00 10 00 give 0x00100000, and the device ID
        // at Length-12.
        gDevicePFMSz = ((cb[Length - 15] << 24) + (cb[Length - 16] << 16) + (cb[Length - 17] << 8) + cb[Length - 18]);
        gDeviceID = cb[Length - 12];

        Queue<byte> tmpQueue = new Queue<byte> ();
        // The eight name bytes just before the checksum are kept only if at least 0x20, which
        // drops control characters and zero padding.
        for (int i = Length - 10; i < Length - 2; i++)
            if (cb[i] >= 0x20)    tmpQueue.Enqueue(cb[i]);
        gModelName = Encoding.GetEncoding("ascii").GetString(tmpQueue.ToArray()).ToUpper();
        return true;
    }

    //-------------------------------------------------
    // PIC32MZ Device Erase.
    //
    public static bool CheckPicBootErase(ToolStripLabel tsl)
    {
        RS232.ClearReceiveBuffer();
        // Erase request 0x03 with checksum 0xFC, which is 0x100 minus the sum 0x04.
        byte[] tb = new byte[6] { 0x03, 0x00, 0x01, 0x00, 0xfc, 0x04 };
        if (!RS232.WriteByte(tb, 0, tb.Length)) return false;
        Application.DoEvents();
        byte[] bb = RS232.CheckPicBootDataReceive();
        if (bb == null) return false;
        byte[] cb = CheckPicBootRxPacketData(bb);
        if (!CheckPicBootRxPacketFormat(cb)) return false;

        // The reply must echo 0x03 at index 6, right after six sync bytes, followed by 0x00.
        if(cb[6]!=0x03)return false;
        if(cb[7]!=0x00) return false;
        return true;
    }

    //-------------------------------------------
    // Program Target Device.
    //
    public static bool PicBootProgram(ToolStripProgressBar tspb, ToolStripLabel tsl)
    {
        // Room for the 8-byte header plus one 512-byte block.
        byte[] ByteData = new byte[5000];
        // Image length in bytes from HexGenFlashProgBase, rounded down to a 4-byte word and then
        // extended by one word: offsets 0x200 and 0x203 both give 0x204. The result is at least 4,
        // so a gDevicePFMSz still 0 always fails the size check.
        long Peak = ((gPeakAddr - HexGenFlashProgBase) & 0xfffffffc) + 4;

        if (Peak > gDevicePFMSz)
        {
            tsl.ForeColor = Color.Red;
            tsl.Text = "Code Size is to big ???";
            return false;
        }

        long intBlockCnt = 0;
        long ProgAddr = 0;
        long intSendSz;
        int uBlockSz = 512;
        long maxCnt;
        bool fBlankBlock = false;

        int intDataLength = 0;
        // maxCnt rounds down, so a partial last block is sent but not counted: 0x204 bytes give
        // maxCnt 1 and blocks of 512 and 4 bytes.
        maxCnt = Peak / uBlockSz;
        tspb.Maximum = (int)maxCnt;
        tspb.Minimum = 0;
        tspb.Value = 0;
        while (Peak > 0)
        {
            tsl.ForeColor = Color.Purple;
            tsl.Text = "Writing " + intBlockCnt + " of " + maxCnt + " blocks";
            Application.DoEvents();
            intSendSz = Peak - uBlockSz;
            if (intSendSz > 0) intSendSz = uBlockSz;
            else intSendSz = Peak;
            // Header: command, a zero byte, the word count little-endian (512 bytes give 0x80
            // 0x00), then the 32-bit target address little-endian.
            ByteData[0] = 0x02;
            ByteData[1] = 0x00;
            ByteData[2] = (byte)(intSendSz / 4);
            ByteData[3] = (byte)(intSendSz / 4 >> 8);

            // Device addresses start at FlashProgBase, 0x80000000 above the hex-file base, while
            // gDataBfr is read at the same block offset from index 0.
            ProgAddr = FlashProgBase + intBlockCnt * uBlockSz;
            ByteData[4] = (byte)ProgAddr;
            ByteData[5] = (byte)(ProgAddr >> 8);
            ByteData[6] = (byte)(ProgAddr >> 16);
            ByteData[7] = (byte)(ProgAddr >> 24);

            fBlankBlock = true;
            for (int i = 0; i < intSendSz; i++)
            {
                ByteData[i + 8] = gDataBfr[i + intBlockCnt * uBlockSz];
                if (ByteData[i + 8] != 0xff) fBlankBlock = false;
            }
            tspb.Value = (int)intBlockCnt;
            Peak -= intSendSz;
            intBlockCnt++;
            // A block of only 0xFF is sent as command 0x22 with the 8-byte header alone and no
            // data.
            if (fBlankBlock)
            {
                ByteData[0] = 0x22;
                intDataLength = 8;
            }
            else intDataLength = (int)intSendSz + 8;
            byte[] tb = AdjPicBootTxPacketData(ByteData, intDataLength);
            // Each block gets a fresh one-shot sync before its frame.
            if (!SetPicBootSync()) return false;
            RS232.ClearReceiveBuffer();
            if (!RS232.WriteByte(tb, 0, tb.Length)) return false;
            byte[] bb = RS232.CheckPicBootDataReceive();
            if (bb == null) return false;
            byte[] cb = CheckPicBootRxPacketData(bb);
            if (!CheckPicBootRxPacketFormat(cb)) return false;
            // The device must echo the command sent (0x02 or 0x22) and the zero byte; on mismatch
            // the escaped frame that was sent is logged.
            if (cb[6] != ByteData[0] || cb[7] != ByteData [1])
            {
                tsl.ForeColor = Color.Red;
                tsl.Text = "CPU reply Error ???";
                WritePicBootErrorToFile(tb);
                return false;
            }

        }
        return true;
    }

    //--------------------------------------
    // Verify Device data.
    //
    public static bool PicBootVerify(ToolStripProgressBar tspb, ToolStripLabel tsl)
    {
        byte[] ByteData = new byte[5000];
        long Peak = ((gPeakAddr - HexGenFlashProgBase) & 0xfffffffc) + 4;

        if (Peak > gDevicePFMSz)
        {
            tsl.ForeColor = Color.Red;
            MessageBox.Show("Code Size is bigger than the available Flash memory.", "*** PicBoot Informations ***", MessageBoxButtons.OK, MessageBoxIcon.Error);
            gVerifyOk = false;
            return false;
        }
        int intBlockCnt = 0;
        long ProgAddr = 0;
        long intSendSz = 0;
        int uBlockSz = 512;
        long maxCnt;

        maxCnt = Peak / uBlockSz;

        tspb.Maximum = (int)maxCnt;
        tspb.Minimum = 0;
        tspb.Value = 0;
        while (Peak > 0)
        {
            tsl.ForeColor = Color.Purple;
            tsl.Text = "Verifying " + intBlockCnt + " of " + maxCnt + " blocks";
            Application.DoEvents();
            intSendSz = Peak - uBlockSz;
            if (intSendSz > 0) intSendSz = uBlockSz;
            else intSendSz = Peak;
            // Read request 0x01 uses the same header layout as a program block, but only the 8
            // header bytes are framed.
            ByteData[0] = 0x01;
            ByteData[1] = 0x00;
            ByteData[2] = (byte)(intSendSz / 4);
            ByteData[3] = (byte)(intSendSz / 4 >> 8);
            ProgAddr = FlashProgBase + intBlockCnt * uBlockSz;
            ByteData[4] = (byte)ProgAddr;
            ByteData[5] = (byte)(ProgAddr >> 8);
            ByteData[6] = (byte)(ProgAddr >> 16);
            ByteData[7] = (byte)(ProgAddr >> 24);
            byte[] tb = AdjPicBootTxPacketData(ByteData, 8);
            if (!SetPicBootSync())
            {
                gVerifyOk = false;
                return false;
            }
            RS232.ClearReceiveBuffer();
            if (!RS232.WriteByte(tb, 0, tb.Length))
            {
                gVerifyOk = false;
                return false;
            }
            byte[] bb = RS232.CheckPicBootDataReceive();
            if (bb == null)
            {
                gVerifyOk = false;
                return false;
            }
            byte[] cb = CheckPicBootRxPacketData(bb);
            if (!CheckPicBootRxPacketFormat(cb))
            {
                gVerifyOk = false;
                return false;
            }
            // Reply data start at index 14, after six sync bytes and eight more, and are compared
            // byte for byte with the image; the first difference clears gVerifyOk.
            for (int i = 0; i < intSendSz; i++)
            {
                if (cb[i + 14] != gDataBfr[i + intBlockCnt * uBlockSz])
                {
                    gVerifyOk = false;
                    return false;
                }
            }
            tspb.Value = (int)intBlockCnt;
            Peak -= intSendSz;
            intBlockCnt++;
        }
        // Only a full pass sets gVerifyOk, which PicBootMakeCheckSum requires.
        gVerifyOk = true;
        return true;
    }

    //---------------------------------------------
    // Make Device Check Sum.
    //
    public static bool PicBootMakeCheckSum()
    {
        // Each failure path clears gMakeCheckSum; only an accepted reply sets it.
        if (!gVerifyOk)
        {
            gMakeCheckSum = false;
            return false;
        }
        byte[] ByteData = new byte[10];
        // This length is measured from 0x1D000000, not HexGenFlashProgBase, so a gPeakAddr of
        // 0x1D008200 gives 0x8204.
        long Peak = ((gPeakAddr - 0x1d000000) & 0xfffffffc) + 4;

        // Command 0x08; bytes 4 to 6 carry the length as a 24-bit little-endian value and byte 7
        // is zero.
        ByteData[0] = 0x08;
        ByteData[1] = 0x00;
        ByteData[2] = 0x01;
        ByteData[3] = 0x01;
        ByteData[4] = (byte)Peak;
        ByteData[5] = (byte)(Peak >> 8);
        ByteData[6] = (byte)(Peak >> 16);
        ByteData[7] = 0x00;

        byte[] tb = AdjPicBootTxPacketData(ByteData, 8);
        if (!SetPicBootSync())
        {
            gMakeCheckSum = false;
            return false;
        }

        RS232.ClearReceiveBuffer();
        if (!RS232.WriteByte(tb, 0, tb.Length))
        {
            gMakeCheckSum = false;
            return false;
        }

        byte[] bb = RS232.CheckPicBootDataReceive();
        if (bb == null)
        {
            gMakeCheckSum = false;
            return false;
        }
        byte[] cb = CheckPicBootRxPacketData(bb);
        // Only the reply format is checked; unlike programming, no echo of the command is
        // compared.
        if (!CheckPicBootRxPacketFormat(cb))
        {
            gMakeCheckSum = false;
            return false;
        }

        gMakeCheckSum = true;
        return true;
    }
    //// -----------------------------------------
    // Target Device Run!
    //
    public static bool PicBootRun(ToolStripProgressBar tspb, ToolStripLabel tsl)
    {
        // An all-zero header sums to 0, so the frame is six zeros, checksum 0x00 and 0x04.
        byte[] ByteData = new byte[10];
        ByteData[0] = 0x00;
        ByteData[1] = 0x00;
        ByteData[2] = 0x00;
        ByteData[3] = 0x00;
        ByteData[4] = 0x00;
        ByteData[5] = 0x00;

        byte[] tb = AdjPicBootTxPacketData(ByteData, 6);
        if (!SetPicBootSync()) return false;
        // The receive buffer is not cleared and no reply is awaited, so true means only that the
        // frame was written.
        if (!RS232.WriteByte(tb, 0, tb.Length)) return false;
        return true;
    }
}
