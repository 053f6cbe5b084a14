/*
 * Drives the boot loader (PicBoot), the printer service commands (PrinterCommands) and the serial
 * layer (RS232) against a Device on a real port, then checks both the answers and the bytes the
 * device captured. The boot loader tests share OpenBootLoader, which checks and converts the HEX
 * file, opens the port, syncs and then reads the device id. Erase, program, verify, checksum and
 * run follow in that order. RS232 and PicBoot keep static state, so each test sets the port name
 * before opening the port.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// L5 boot loader update, L7 printer service calls, L8 port calls, against the stand-in device.
public class ServiceCallTests
{
    // 16 bytes at 0x1D008000 (with the control codes 55, 04 and 05), a blank block, and 4 bytes
    // at 0x1D008400.
    const string Program =
        ":020000041D00DD\n" +
        ":1080000055040500112233445566778899AABBCCE4\n" +
        ":04840000AABBCCDD6A\n" +
        ":00000001FF\n";

    /// <summary>
    /// Passed to the PicBoot calls for their progress and status output; neither is placed on a
    /// form.
    /// </summary>
    readonly ToolStripProgressBar bar = new ToolStripProgressBar();
    readonly ToolStripLabel label = new ToolStripLabel();

    static string WriteFile(string name, string text)
    {
        string path = Path.Combine(Stubs.TempDir(), name);
        File.WriteAllText(path, text);
        return path;
    }

    /// <summary>
    /// Linear search for part anywhere in data; i stops where part would run past the end, so an
    /// empty part matches at 0 and a part longer than data never matches.
    /// </summary>
    static bool Contains(byte[] data, params byte[] part)
    {
        for (int i = 0; i + part.Length <= data.Length; i++)
            if (data.Skip(i).Take(part.Length).SequenceEqual(part))
                return true;
        return false;
    }

    void OpenBootLoader(Device device)
    {
        string hex = WriteFile("program.hex", Program);
        // The file is checked and converted into PicBoot's buffer before any port traffic.
        Assert.True(PicBoot.CheckPicBootHexFileFormat(hex, label));
        Assert.True(PicBoot.ConvertPicBootHexFile(hex));
        RS232.PortName = device.Port;
        Assert.True(RS232.PortOpen());
        // Sync comes before the id request, which fills gModelName, gDeviceID and gDevicePFMSz, as
        // checked after this call.
        Assert.True(PicBoot.CheckPicBootSync(bar, label));
        Assert.True(PicBoot.GetPicBootDeviceId());
    }

    [Fact]
    public void FirmwareUpdateProgramsVerifiesAndRunsTheDevice()
    {
        // --boot starts the device in its boot loader; the flash size, model name and id are the
        // values GetPicBootDeviceId is expected to report back.
        using (Device device = new Device("--boot --flash-size 0x2000 --model-name WD2027BL --device-id 39"))
        {
            OpenBootLoader(device);
            // 0x1D008400 plus 4 bytes, one past the last byte in the HEX text.
            Assert.Equal(0x1D008404, PicBoot.gPeakAddr);
            Assert.Equal("WD2027BL", PicBoot.gModelName);
            Assert.Equal(39, PicBoot.gDeviceID);
            Assert.Equal(0x2000, PicBoot.gDevicePFMSz);

            // Each step reports through bar and label, and the verify pass sets gVerifyOk.
            Assert.True(PicBoot.CheckPicBootErase(label));
            Assert.True(PicBoot.PicBootProgram(bar, label));
            Assert.True(PicBoot.PicBootVerify(bar, label));
            Assert.True(PicBoot.gVerifyOk);
            Assert.True(PicBoot.PicBootMakeCheckSum());
            Assert.True(PicBoot.PicBootRun(bar, label));

            // The all-FF block at 0x9D008200 goes out as command 22, header only.
            Assert.True(Contains(device.Captured(), 0x22, 0x00, 0x80, 0x00, 0x00, 0x82, 0x00, 0x9D, 0x3F, 0x04));
            // Running, the device has left its boot loader and answers as a printer.
            Assert.Equal("WD2027", PrinterCommands.InquirePrinterName());
        }
    }

    [Fact]
    public void ProgramLargerThanTheDeviceFlashIsRefused()
    {
        using (Device device = new Device("--boot --flash-size 0x400"))
        {
            OpenBootLoader(device);
            // The program spans 0x404 bytes from 0x1D008000 to 0x1D008404, more than the 0x400
            // flash, so programming fails and none of that byte sequence reaches the device.
            Assert.False(PicBoot.PicBootProgram(bar, label));
            Assert.Equal("Code Size is to big ???", label.Text);
            Assert.False(Contains(device.Captured(), 0x02, 0x00, 0x80, 0x00));
        }
    }

    [Fact]
    public void PacketsAreEscapedAndCheckedBothWays()
    {
        // 9D + 55 + 04 + 05 sums to FB, so the checksum is 05, escaped like the data.
        byte[] payload = { 0x9D, 0x55, 0x04, 0x05 };
        // Data bytes 55, 04 and 05 each get a 05 in front, the checksum 05 gets one too, and a
        // bare 04 closes the packet, so four payload bytes become ten.
        byte[] sent = PicBoot.AdjPicBootTxPacketData(payload, payload.Length);
        Assert.Equal(new byte[] { 0x9D, 0x05, 0x55, 0x05, 0x04, 0x05, 0x05, 0x05, 0x05, 0x04 }, sent);

        // Six 55 bytes are put ahead of the packet; the unpacked reply keeps them, drops the
        // escape 05s and ends with the checksum and the closing 04.
        byte[] reply = PicBoot.CheckPicBootRxPacketData(Enumerable.Repeat((byte)0x55, 6).Concat(sent).ToArray());
        Assert.Equal(new byte[] { 0x55, 0x55, 0x55, 0x55, 0x55, 0x55, 0x9D, 0x55, 0x04, 0x05, 0x05, 0x04 }, reply);
        Assert.True(PicBoot.CheckPicBootRxPacketFormat(reply));

        // A reply whose checksum is off fails and is written to the error file.
        string errors = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PicBootError.txt");
        // Deleted first so that the single line read back can only come from this check.
        File.Delete(errors);
        // Length minus 2 is the checksum, just before the closing 04; changing it from 05 to 06
        // breaks the sum.
        reply[reply.Length - 2] = 0x06;
        bool ok = true;
        Assert.Equal(new[] { "*** PicBoot Informations ***" }, Stubs.ClosingMessageBoxes(() => ok = PicBoot.CheckPicBootRxPacketFormat(reply)));
        Assert.False(ok);
        // The file line uses the ByteArrayToHexString form, for example "55H 55H ...".
        Assert.Equal(Jack.ByteArrayToHexString(reply), File.ReadAllLines(errors).Single());
    }

    [Fact]
    public void PrinterServiceCallsGetAnswersAndFlashContents()
    {
        using (Device device = new Device())
        {
            // Without --boot the device answers as a printer.
            RS232.PortName = device.Port;
            Assert.True(RS232.PortOpen());
            Assert.Equal("WD2027", PrinterCommands.InquirePrinterName());
            Assert.Equal("27H 00H", PrinterCommands.InquirePrinterId());

            // Byte 8 is the ICS entry, the same slot WriteSetup in SetupToolTests fills; FF
            // elsewhere leaves those bytes as they were.
            byte[] setup = Enumerable.Repeat((byte)0xFF, 20).ToArray();
            setup[8] = 2;
            Assert.True(PrinterCommands.SendSetupWrite(setup));
            Assert.Equal(2, PrinterCommands.SendSetupRead()[8]);
            Assert.True(PrinterCommands.SendSetupErase());
            // After erase, byte 8 reads back as 0, the device default.
            Assert.Equal(0, PrinterCommands.SendSetupRead()[8]);

            byte[] page = Enumerable.Range(0, 256).Select(i => (byte)i).ToArray();
            // A page written at 0x18100 reads back as all FF after erasing sector 0x18000, so that
            // erase covers the page, and a second write brings the data back.
            Assert.True(PrinterCommands.SendSpiFlashPageWrite(page, 0x18100, page.Length));
            Assert.True(PrinterCommands.SendSpiFlashSectorErase(0x18000));
            Assert.Equal(Enumerable.Repeat((byte)0xFF, 256), PrinterCommands.SendSpiFlashPageRead(0x18100, 256));
            Assert.True(PrinterCommands.SendSpiFlashPageWrite(page, 0x18100, page.Length));
            Assert.Equal(page, PrinterCommands.SendSpiFlashPageRead(0x18100, 256));

            Assert.True(PrinterCommands.SetPrinterToHyperLink());
            Assert.True(PrinterCommands.SendTestPrintSpecOnce());
            // The capture must hold a 1F 46 42 03 sequence and the StarCom.ExecuteSelfTest bytes,
            // since both calls above only report success.
            Assert.True(Contains(device.Captured(), 0x1F, 0x46, 0x42, 0x03));
            Assert.True(Contains(device.Captured(), StarCom.ExecuteSelfTest));

            string file = WriteFile("font.bin", "FONT");
            // The raw bytes of the file: "FONT" in ASCII.
            Assert.Equal(new byte[] { 0x46, 0x4F, 0x4E, 0x54 }, PrinterCommands.ReadByteArrayFromFile(file));
        }
    }

    [Fact]
    public void PortCallsSetTheLineAndSeeTheDeviceGoAndComeBack()
    {
        using (Device device = new Device())
        {
            // "E,7,1" becomes Even parity, 7 data bits and one stop bit on the private static
            // ComPort, which is read here by reflection.
            RS232.InitialPort(device.Port, 19200, "E,7,1");
            SerialPort port = (SerialPort)typeof(RS232).GetField("ComPort", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Assert.Equal(new object[] { device.Port, 19200, Parity.Even, 7, StopBits.One },
                new object[] { port.PortName, port.BaudRate, port.Parity, port.DataBits, port.StopBits });

            // Set back to 9600 N,8,1 before opening so the device can be reached at its usual
            // rate.
            RS232.InitialPort(device.Port, 9600, "N,8,1");
            Assert.True(RS232.PortOpen());
            Assert.True(RS232.IsPortOpen());
            Assert.True(RS232.IsDsrReady(100));
            Assert.True(RS232.IsCtsReady(100));

            // The port stays while the device runs, and goes and comes back when it restarts.
            Assert.False(RS232.Check_Vcp_Unplug_Plug(device.Port));
            // The restart makes the device drop its port; the port is closed first, and
            // Check_Vcp_Unplug_Plug then sees the name go and come back.
            RS232.WriteString(PrinterCommands.comFlashRestart);
            Assert.True(RS232.PortClose());
            Assert.False(RS232.IsPortOpen());
            Assert.True(RS232.Check_Vcp_Unplug_Plug(device.Port));
        }
    }
}
