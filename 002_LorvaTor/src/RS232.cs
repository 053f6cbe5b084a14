using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows.Forms;
using System.Threading;
using Microsoft.Win32;

/// <summary>
/// Static wrapper around a single shared SerialPort. Received bytes collect in RxBuffer through the
/// DataReceived event, and the Check* methods poll that queue with millisecond timeouts.
/// </summary>
public class RS232
{
    static public int GetCPUFrequency()
    {
        RegistryKey processor_name = Registry.LocalMachine.OpenSubKey(@"HARDWARE\DESCRIPTION\System\CentralProcessor\0");
        object obj = processor_name.GetValue("~MHz");
        processor_name.Close();
        // The unboxing cast assumes "~MHz" is stored as a DWORD. OpenSubKey returns null when the
        // key is absent, and the dereference then throws.
        return (int)obj;
    }
    static public Int64 GetMillisecondCounter()
    {
        // A DateTime tick is 100 ns, so dividing by 10000 gives milliseconds of wall-clock time.
        // The value jumps if the system clock is changed.
        return DateTime.Now.Ticks / 10000;
    }

    public enum LogMsgType { Incoming, Outgoing, Normal, Warning, Error };
    public enum HankShake { Null, HW, XonXoff };
    public enum DataMode { Text, Hex };

    private static SerialPort ComPort = new SerialPort();
    /// <summary>
    /// Filled on the serial event thread and read and cleared by the polling methods on the
    /// caller's thread, each holding the lock on the queue.
    /// </summary>
    public static Queue<byte> RxBuffer = new Queue<byte>();


    // PIC boot ISP data pass thru option
    public static bool PicBootPassThru = false;

    public static DataMode CurrentDataMode = DataMode.Hex;


    public static bool MsgBoxDisplay = true;

    public static int CpuSpeed = 1200; // 1.2G Hz

    public static int RxEndWaitTimeOut = 50;  // default 50 ms
    /// <summary>
    /// Replaced in the static constructor with a value scaled to CPU speed.
    /// </summary>
    public static int RxStartWaitTimeOut = 1000; // depend on cup speed

    /// <summary>
    /// Reflects only the last byte in RxBuffer: true when it was 0x00, false once the queue is emptied.
    /// </summary>
    public static bool RxNullDataFlag = false;
    static RS232()
    {
        ComPort.PortName = "COM1";
        ComPort.BaudRate = 9600;
        ComPort.Parity = Parity.None;
        ComPort.DataBits = 8;
        ComPort.StopBits = StopBits.One;
        ComPort.Handshake = Handshake.None;

        // Set the read/write timeouts   !!!
        ComPort.ReadTimeout = 500;   // *****   make cause freez and timeout error  !!
        ComPort.WriteTimeout = 500;

        ComPort.ReadBufferSize = 4096;
        ComPort.WriteBufferSize = 4096;

        ComPort.DataReceived += new SerialDataReceivedEventHandler(port_DataReceived);
        // Mono's SerialPort never raises DataReceived, so a background thread raises it there.
        if (Type.GetType("Mono.Runtime") != null)
            new Thread(PollDataReceived) { IsBackground = true }.Start();
        CpuSpeed = GetCPUFrequency();
        // The wait shrinks as clock speed grows. For example, 250000 / 1200 MHz gives 208 ms, and
        // 250000 / 3000 MHz gives 83 ms, which the next line raises to 100.
        RxStartWaitTimeOut = 250000 / CpuSpeed;
        if (RxStartWaitTimeOut < 100)
            RxStartWaitTimeOut = 100;
    }
 
   // 使用者操作  //
    public static void InitialPort(string _PortName, int _BaudRate, string _Format)
    { 
        // _Format is parity, data bits and stop bits, as in "N,8,1".
        string[] Para = _Format.Split(',');
        PortName = _PortName;
        SetPortBaudRate(_BaudRate);
        SetPortParity(Para[0]);
        SetPortDataBits(Para[1]);
        SetPortStopBits(Para[2]);
    }

    public static bool PortOpen()    // COM0 Open
    {
        if (ComPort.IsOpen == true)
            return true;

        try
        {
            // Port settings such as the name and baud rate must be set before this call. Open
            // throws if the port is missing or in use.
            ComPort.Open();
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message, "COM Status....");
            return false;
        }
        return true;
    }
    public static bool IsPortOpen()
    {
        return ComPort.IsOpen;
    }

    public static bool PortClose()    // COM0 Close
    {
        if (ComPort.IsOpen == false)
        {
            return true;
        }


        // Exception Error :   must wait Tx complete before close the port..  
        WaitTxEmpty();

        // Exception Error :   must wait DataReceive event free before close the port..  
        Thread.Sleep(5);
        

        try
        {
            ComPort.Close();
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message, "COM Status....");
            return false;
        }
        return true;
    }

    // Waits until the Tx buffer is empty. It gives up once the buffer has not shrunk for
    // WriteTimeout ms, as when the device holds CTS off or is unplugged.
    static void WaitTxEmpty()
    {
        int TxLeft = ComPort.BytesToWrite;
        int TxTick = Jack.GetTick_ms();
        while (TxLeft > 0 && Jack.GetTick_ms() - TxTick < ComPort.WriteTimeout)
        {
            int Left = ComPort.BytesToWrite;
            if (Left < TxLeft)
                TxTick = Jack.GetTick_ms();
            TxLeft = Left;
        }
    }

    public static string PortName
    {
        get
        {
            return ComPort.PortName;
        }
        set
        {
            ComPort.PortName = value;
        }
    }
    public static void SetDataModeText()
    { 
        CurrentDataMode = DataMode.Text;
    }

    public static void SetDataModeHex()
    {
        CurrentDataMode = DataMode.Hex;
    }
    //  Pulic Function  //

    //   取得 COM Port 名稱   //
    public static string[] GetPortNameArray()
    {
        return SerialPort.GetPortNames();
    }
    
    //   設定 Baud Rate   //
    public static void SetPortBaudRate(int BaudRate)
    {
        ComPort.BaudRate = BaudRate;
    }

    //   設定 Parity Check   //
    public static void SetPortParity(string PortParity)
    {
        switch (PortParity)
        {
            case "E":
            case "e":
                ComPort.Parity = Parity.Even;
                break;
            case "O":
            case "o":
                ComPort.Parity = Parity.Odd;
                break;
            default:
                ComPort.Parity = Parity.None;
                break;
        }

    }
    //   設定 Data Bits   //
    public static void SetPortDataBits(string PortDataBits)
    {
        // Throws FormatException on non-numeric text. SerialPort rejects values outside 5 to 8.
        ComPort.DataBits = int.Parse(PortDataBits);
    }

    //   設定 Stop Bits   //
    public static void SetPortStopBits(string PortStopBits)
    {
        switch (PortStopBits)
        {
            case "2":
                ComPort.StopBits = StopBits.Two;
                break;
            default:
                ComPort.StopBits = StopBits.One;
                break;
        }
    }

    //   設定 Hand Shake   //
    public static void SetPortHandshake(Handshake PortHandshake)
    {
        ComPort.Handshake = PortHandshake;
    }


    // 設定 write timeout //
    public static void SetPortWriteTimeOut(int TimeOut)
    {
        ComPort.WriteTimeout = TimeOut;
    }

    // 設定 read timeout //
    public static void SetPortReadTimeOut(int TimeOut)
    {
        ComPort.ReadTimeout = TimeOut;
    }


    // 檢查 VCP COM Port 是否斷線，再插入連線 //
    public static bool Check_Vcp_Unplug_Plug(string PortName) 
    {
        bool Flag = false;

        int OldTick = Jack.GetTick_ms();
        // Scaled so that 1200 MHz gives 2000 ms. The same timeout applies to each of the two waits
        // below, so the whole call can take up to twice that.
        int TimeOut = 2400000 / Jack.GetCPUFrequency();  // TimeOut=2000ms at 1200 MHz


        // First phase: loop until PortName disappears from the system port list, meaning the
        // device has been unplugged.
        while (Flag == false)
        {
            if (Jack.GetTick_ms() - OldTick > TimeOut)
                return false;  // timeout  

            Flag = true;
            string[] PortNameArray = GetPortNameArray();
            foreach (string com in PortNameArray)
            {
                if (PortName == com)
                {
                    Flag = false;
                    break;
                }
            }
            Thread.Sleep(100);
        }


        Flag = false;
        OldTick = Jack.GetTick_ms();
        // Second phase: loop until PortName appears again, meaning the device has been plugged
        // back in.
        while (Flag == false)
        {
            if (Jack.GetTick_ms() - OldTick > TimeOut)
                return false;  // timeout

            Flag = false;
            string[] PortNameArray = GetPortNameArray();
            foreach (string com in PortNameArray)
            {
                if (PortName == com)
                {
                    Flag = true;
                    break;
                }
            }
            Thread.Sleep(100);
        }
        return true;
    }

    // 檢查 COM DSR Flag 訊號是否為 Mark ，100ms 逾時 //
    public static bool IsDsrMark()
    {
        int OldTick = Jack.GetTick_ms();   // time out check
        int Tick = OldTick;
        // Spins for up to 100 ms and returns as soon as DSR is off. Note that the name says Mark
        // but the test is for DsrHolding being false.
        while ((Tick - OldTick) < 100)
        {
            Tick = Jack.GetTick_ms();   // time out check
            if (ComPort.DsrHolding == false)
                return true;
        }
        return false;
    }

    // 檢查 COM DSR Flag 訊號是否為 Space ，100ms 逾時 //
    public static bool IsDsrSpace()
    {
        int OldTick = Jack.GetTick_ms();   // time out check
        int Tick = OldTick;
        while ((Tick - OldTick) < 100)
        {
            Tick = Jack.GetTick_ms();   // time out check
            if (ComPort.DsrHolding == true)
                return true;
        }
        return false;
    }

    // 檢查 COM DSR Flag 訊號是否為 Mark ，逾時?ms //
    public static bool IsDsrReady(int TimeOut)
    {
        bool Flag;
        int OldTick = Jack.GetTick_ms();   // time out check

        // Busy-polls with no sleep until DSR is asserted or TimeOut ms pass. A timeout shows an
        // error box.
        while (Jack.GetTick_ms() - OldTick < TimeOut)
        {
            try
            {
                Flag = ComPort.DsrHolding;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "COM Status....");
                return false;
            }
            if (Flag == true)
                return true;
        }
        MessageBox.Show("COM DSR not ready? ??", "COM Status....", MessageBoxButtons.OK, MessageBoxIcon.Error);
        return false;
    }


    // 檢查 COM CTS Flag 訊號是否為 Mark ，逾時? ms //
    public static bool IsCtsReady(int TimeOut)
    {
        bool Flag;
        int OldTick = Jack.GetTick_ms();   // time out check

        while (Jack.GetTick_ms() - OldTick < TimeOut)
        {
            try
            {
                Flag = ComPort.CtsHolding;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "COM Status....");
                return false;
            }
            if (Flag == true)
                return true;
        }

        MessageBox.Show("COM CTS not ready? ??", "COM Status....", MessageBoxButtons.OK, MessageBoxIcon.Error);
        return false;
    }

    /// <summary>
    /// Any write failure, including a WriteTimeout expiry, shows a message box and returns false
    /// rather than throwing.
    /// </summary>
    public static bool WriteByte(byte[] bTemp, int offset, int cnt)
    {
        try
        {
            ComPort.Write(bTemp, offset, cnt);
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message, "COM Status....");
            return false;
        }
        return true;
    }


    // Port 資料傳送                                //
    // Para : ss  字串資料                  //
    // return : Port 資料發送狀態  true / false     //
    //
    public static bool WriteString(string ss)   // COM0 寫資料
    {
        try
        {
            ComPort.Write(ss);
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message, "COM Status....");
            return false;
        }
        return true;
    }


    // Port清除緩存器                               //
    //
    public static void ClearPortReadBuffer()     // COM0 清除Buffer
    {
        if (ComPort.IsOpen)
            ComPort.DiscardInBuffer();
    }


    // 等候資料開始傳送 //
    // return : true/false   // 回應逾時  
    public static bool IsWaitRxStartTimeOut()
    {
        // Truncating to Int32 is safe for measuring differences over short spans, because the
        // subtraction is taken between two values truncated the same way.
        Int32 RxTick1 = (Int32)(DateTime.Now.Ticks / 10000);
        Int32 RxTick2 = (Int32)(DateTime.Now.Ticks / 10000);
        // Busy-waits with no sleep until the first byte arrives. Returns true on timeout, meaning
        // no reply.
        while (RxBuffer.Count == 0)
        {
            RxTick2 = (Int32)(DateTime.Now.Ticks / 10000);

            if ((RxTick2 - RxTick1) > RxStartWaitTimeOut)
            {
                // time out 
                if (MsgBoxDisplay)
                {
                    MessageBox.Show("Receive Data Time Out ??", "COM Status....", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return true;
            }
        }
        return false;
    }


    // 偵測資料結束-timeout方式    //
    // 資料間隔時間 : RxEndWaitTimeOut ( ms )   //
    // 
    public static void WaitRxEndByTimeOut()
    {
        Int32 RxTick1 = (Int32)(DateTime.Now.Ticks / 10000);
        Int32 RxTick2 = (Int32)(DateTime.Now.Ticks / 10000);
        int Rxcnt1 = 0, Rxcnt2;
        // Ends only after the byte count has stayed unchanged for more than RxEndWaitTimeOut ms. A
        // device that keeps sending keeps this loop running.
        while (true)
        {
            Rxcnt2 = RxBuffer.Count;
            if (Rxcnt1 != Rxcnt2)
            {
                // setups reset RxTime
                Rxcnt1 = Rxcnt2;
                RxTick1 = (Int32)(DateTime.Now.Ticks / 10000);
            }
            else
            {
                RxTick2 = (Int32)(DateTime.Now.Ticks / 10000);
                if ((RxTick2 - RxTick1) > RxEndWaitTimeOut)
                {
                    // time out for receive end
                    break;
                }
            }
        }
    }

    public static bool WaitRxEndByNull()
    {
        Int32 RxTick1 = (Int32)(DateTime.Now.Ticks / 10000);
        Int32 RxTick2 = (Int32)(DateTime.Now.Ticks / 10000);
        int Rxcnt1 = 0, Rxcnt2;
        while (true)
        {
            // Returns true as soon as the most recently received byte is 0x00. Returns false when
            // the line goes idle instead.
            if (RxNullDataFlag)
                return true;

            Rxcnt2 = RxBuffer.Count;
            if (Rxcnt1 != Rxcnt2)
            {
                // setups reset RxTime
                Rxcnt1 = Rxcnt2;
                RxTick1 = (Int32)(DateTime.Now.Ticks / 10000);
            }
            else
            {
                RxTick2 = (Int32)(DateTime.Now.Ticks / 10000);
                if ((RxTick2 - RxTick1) > RxEndWaitTimeOut)
                {
                    // time out for receive end
                    break;
                }
            }
        }
        return false;  
    }

    public static bool WaitRxEndByCnt(int cnt)
    {
        Int32 RxTick1 = (Int32)(DateTime.Now.Ticks / 10000);
        Int32 RxTick2 = (Int32)(DateTime.Now.Ticks / 10000);
        int Rxcnt1 = 0, Rxcnt2;
        while (true)
        {
            Rxcnt2 = RxBuffer.Count;
            // Checks the count seen on the previous pass, so reaching cnt is noticed one iteration
            // after the bytes arrive. If more than cnt bytes arrive, it falls back to waiting for
            // the idle timeout.
            if (Rxcnt1 == cnt)
                return true;

            if (Rxcnt1 != Rxcnt2)
            {
                // setups reset RxTime
                Rxcnt1 = Rxcnt2;
                RxTick1 = (Int32)(DateTime.Now.Ticks / 10000);
            }
            else
            {
                RxTick2 = (Int32)(DateTime.Now.Ticks / 10000);
                if ((RxTick2 - RxTick1) > RxEndWaitTimeOut)
                {
                    // time out for receive end
                    break;
                }
            }
        }
        return false;
    }

    // 檢查 Rx buffer //
    //
    //  @ no event call back  // 
    // 
    //  return  : byte[]  收到的資料  長度 = 0  ( invalid data )
    public static byte[] CheckRxBufferToArray()
    {
        byte[] dd = new byte[0];
        WaitTxEmpty();   // wait Txbuffer empty

        // An empty array, not null, signals that no reply arrived.
        if (IsWaitRxStartTimeOut() == true)
             return dd;

        WaitRxEndByTimeOut();

        // 接收資料，轉換成 byte array  並清除 Buffer 
        return TakeRxBuffer();
    }


    //  check received count at end    //   for Modbus
    //  return  : byte[]  收到的資料  長度 = 0  ( invalid data )
    public static byte[] CheckRxBufferToArrayCheckEndByCnt(int cnt)
    {
        byte[] dd = new byte[0];
        WaitTxEmpty();   // wait Txbuffer empty

        if (IsWaitRxStartTimeOut() == true)
        {
            return dd;
        }

        // The result is ignored. A short reply still returns whatever bytes arrived before the
        // idle timeout.
        WaitRxEndByCnt(cnt);
     
        // 接收資料，轉換成 byte array  並清除 Buffer 
        return TakeRxBuffer();
    }

    // 檢查 Rx buffer //
    //  轉換成 String  
    //
    //  return  : String  收到的資料 ( 依據設定內容轉換資料格式 )   *** Null  :  invalid data ***
    public static string CheckRxBufferToString()
    {
        string RetVal = null;

        WaitTxEmpty();   // wait Txbuffer empty

        if (IsWaitRxStartTimeOut() == true)
        {
            return null;
        }

        WaitRxEndByTimeOut();


        // 接收資料，轉換成 byte array  並清除 Buffer 
        byte[] aa = TakeRxBuffer();

     
        // 轉換 成 HEX 資料格式    // //  3ms ~ 5 ms	
        if (CurrentDataMode == DataMode.Hex)
        {
            RetVal = Jack.ByteArrayToHexString(aa);
        }
        else
        {
            RetVal = Jack.ByteArrayToTextString(aa);  // 轉換 成 ASCII 資料格式
        }

        return RetVal;
    }



    //  check null data at end    //   for Modbus
    //  return  : String  收到的資料 ( 依據設定內容轉換資料格式 )   *** Null  :  invalid data ***
    public static string CheckRxBufferToStringCheckEndByNull()
    {
        string RetVal = null;

        WaitTxEmpty();   // wait Txbuffer empty

        if (IsWaitRxStartTimeOut() == true)
        {
            return null;
        }

        WaitRxEndByNull();
       

        // 接收資料，轉換成 byte array  並清除 Buffer 
        byte[] aa = TakeRxBuffer();


        // 轉換 成 HEX 資料格式    // //  3ms ~ 5 ms	
        if (CurrentDataMode == DataMode.Hex)
        {
            RetVal = Jack.ByteArrayToHexString(aa);
        }
        else
        {
            RetVal = Jack.ByteArrayToTextString(aa);  // 轉換 成 ASCII 資料格式
        }

        return RetVal;
    }


    //  check received count at end    //   for Modbus
    //  return  : String  收到的資料 ( 依據設定內容轉換資料格式 )   *** Null  :  invalid data ***
    public static string CheckRxBufferToStringCheckEndByCnt(int cnt)
    {
        string RetVal = null;

        WaitTxEmpty();   // wait Txbuffer empty

        if (IsWaitRxStartTimeOut() == true)
        {
            return null;
        }

        // RxBuffer is not cleared here, so the caller must clear it before the next exchange.
        WaitRxEndByCnt(cnt);
        // clear buffer handle by other function

        // 轉換 成 HEX 資料格式    // //  3ms ~ 5 ms	
        byte[] rx;
        lock (RxBuffer) rx = RxBuffer.ToArray();
        if (CurrentDataMode == DataMode.Hex)
        {
            RetVal = Jack.ByteArrayToHexString(rx);
        }
        else
        {
            RetVal = Jack.ByteArrayToTextString(rx);  // 轉換 成 ASCII 資料格式
        }
        return RetVal;
    }
   
    // Copies RxBuffer and empties it in one step under its lock, so no byte that arrives
    // meanwhile is cleared unread. The null flag goes with the bytes, so the next reply is not
    // seen as ended before its own null.
    static byte[] TakeRxBuffer()
    {
        lock (RxBuffer)
        {
            byte[] rx = RxBuffer.ToArray();
            RxBuffer.Clear();
            RxNullDataFlag = false;
            return rx;
        }
    }

    // 清除 Rx buffer //
    public static void ClearReceiveBuffer()
    {
        ComPort.DiscardInBuffer();
        lock (RxBuffer)
        {
            RxBuffer.Clear();
            RxNullDataFlag = false;
        }
    }


    // check PIC boot data return  It could faster...
    // byte array or  null 
    public static byte[] CheckPicBootDataReceive()
    {
        // Unlike the other waits, this one uses a fixed 3000 ms of silence as its timeout rather
        // than RxStartWaitTimeOut.
        Int64 OldTick = DateTime.Now.Ticks;
        Int64 NewTick = DateTime.Now.Ticks;

        int OldCnt = 0;
        Byte[] RxBuf =  new byte[1024];


        while (true)
        {
            // Spins until new bytes arrive. The timer restarts on each arrival, so 3 s of silence
            // at any point aborts.
            while (RxBuffer.Count == OldCnt)
            {
                NewTick = DateTime.Now.Ticks;
                if ((NewTick - OldTick) / 10000 > 3000)
                {
                    MessageBox.Show("Receive Data Time Out ??", "COM Status....", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // time out
                    return null;
                }
            }

            OldCnt = RxBuffer.Count;
            OldTick = DateTime.Now.Ticks;
            
            try{
                // The copy holds the queue's lock, so the event thread cannot write to it
                // meanwhile.
                lock (RxBuffer) RxBuf = RxBuffer.ToArray();
            } catch (Exception){         continue;            }

            bool EscapeFlag = false;
            // Scans for an unescaped 0x04 end marker. A 0x05 escapes the byte that follows it, so
            // an escaped 0x04 does not end the frame.
            foreach (byte bb in RxBuf)
            {
                if (EscapeFlag == true)
                {
                    EscapeFlag = false;
                }
                else
                {
                    if (bb == 0x05)
                        EscapeFlag = true;
                    else if (bb == 0x04)
                    {
                        //  OK
                        return RxBuf;
                    }
                }
            }
        }
    }

    // Mono only: calls port_DataReceived whenever the open port has bytes to read.
    static void PollDataReceived()
    {
        while (true)
        {
            try
            {
                if (ComPort.IsOpen && ComPort.BytesToRead > 0)
                    port_DataReceived(ComPort, null);
            }
            catch (Exception) { }
            Thread.Sleep(1);
        }
    }

    //   串列埠事件                                 //
    // 產生條件 : BaudRate..RxChar event             //
    // 處理程序 : Read Buffer  //
    //
    public static void port_DataReceived(object sender, SerialDataReceivedEventArgs e)	// Port資料接收  // 作為 rs232 資料接收
    {
        // Reads only what is already buffered. Bytes arriving later raise another event.
        int cnt = ComPort.BytesToRead;
        byte[] aa = new byte[cnt];

        ComPort.Read(aa, 0, aa.Length);
        foreach (byte bb in aa)
        {
            // The byte and its flag change in one step under the queue's lock.
            lock (RxBuffer)
            {
                RxBuffer.Enqueue(bb);

                if (bb == 0x00)
                    RxNullDataFlag = true;
                else
                    RxNullDataFlag = false;
            }
        }
    }

}
