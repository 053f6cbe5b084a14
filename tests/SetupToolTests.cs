/*
 * Runs FormWdSetup as a user would: it picks a port and clicks the Read, Write and Reset buttons
 * through the form's private fields, then checks the boxes the form fills and the setup the device
 * holds afterwards. WriteSetup prepares a device state directly through PrinterCommands without
 * the form. Each setup change is followed by device.WaitRestart before the port is used again.
 * Forms left open, such as the FormMsg dialog after a write, are closed by CloseAll.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using LorvaTor;
using Xunit;

// L1 to L4: FormWdSetup against the stand-in device, and the rules they rest on.
public class SetupToolTests
{
    // Starts the tool and picks the port in its ComPort list, as a user does.
    static FormWdSetup Open(string port)
    {
        FormWdSetup form = new FormWdSetup();
        form.Show();
        ToolStripComboBox ports = Stubs.Field<ToolStripComboBox>(form, "toolStripCmbComNo");
        // The list is dropped down and closed before the pick, as a user opens it; the port has to
        // be among Items, or setting SelectedItem does not select it.
        ports.DroppedDown = true;
        ports.DroppedDown = false;
        ports.SelectedItem = port;
        return form;
    }

    static void Click(Form form, string button)
    {
        Stubs.Field<Button>(form, button).PerformClick();
    }

    static string Text(Form form, string control)
    {
        return Stubs.Field<Control>(form, control).Text;
    }

    // Empties the setup boxes, so that only a new read fills them.
    static void Clear(Form form)
    {
        // These three boxes are the ones later asserted; emptying them shows the values come from
        // the new read and not from the earlier one.
        foreach (string box in new[] { "cboSetupBaudRate", "cboSetupIcs", "cboSetupCodePage" })
            Stubs.Field<ComboBox>(form, box).Text = "";
    }

    static bool Captured(Device device, string text)
    {
        // The capture is decoded as ASCII, so only plain text such as the setup-read banner is
        // searched.
        return Encoding.ASCII.GetString(device.Captured()).Contains(text);
    }

    // Writes setup bytes (FF: no change) and restarts the device, through PrinterCommands.
    static void WriteSetup(Device device, int ics, int codePage, int baud, int header = 0xFF)
    {
        RS232.PortName = device.Port;
        RS232.PortOpen();
        // Auto-baud runs before the write because an earlier WriteSetup may have changed the
        // device's rate.
        PrinterCommands.AutoBaudrateToPrinter();
        byte[] block = Enumerable.Repeat((byte)0xFF, 20).ToArray();
        // Bytes 0 to 3 are the header; the default FF leaves it unchanged, while 0x00 clears it,
        // as BlockWithoutHeaderLeavesWriteDisabled does.
        block[0] = block[1] = block[2] = block[3] = (byte)header;
        // Indices 8, 9 and 10 hold ICS, code page and baud index; for example, baud index 2 reads
        // back as 19200 and 4 as 115200 in the tests below.
        block[8] = (byte)ics;
        block[9] = (byte)codePage;
        block[10] = (byte)baud;
        Assert.True(PrinterCommands.SendSetupWrite(block));
        // The restart makes the device run with the new setup; the port is closed and WaitRestart
        // lets the device come back before anyone reopens it.
        RS232.WriteString(PrinterCommands.comFlashRestart);
        RS232.PortClose();
        device.WaitRestart();
    }

    static void CloseAll()
    {
        // ToArray copies the list first, because closing a form removes it from OpenForms during
        // the loop.
        foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            form.Close();
    }

    [Fact]
    public void PickedPortComesBackAtTheNextStart()
    {
        using (Device device = new Device())
        {
            FormWdSetup form = Open(device.Port);
            Assert.Contains(device.Port, Stubs.Field<ToolStripComboBox>(form, "toolStripCmbComNo").Items.Cast<string>());
            Assert.Equal(device.Port, RS232.PortName);
            // By the time the form closes, the picked port is stored in Settings.
            form.Close();

            // Reset to COM1 so that the later check proves the new form set PortName itself.
            RS232.PortName = "COM1";
            // Settings is internal, so it is reached by reflection; Reload drops the in-memory
            // values so that the next form must read the saved ones.
            object settings = typeof(FormWdSetup).Assembly.GetType("LorvaTor.Properties.Settings").GetProperty("Default").GetValue(null);
            ((System.Configuration.ApplicationSettingsBase)settings).Reload();
            FormWdSetup next = new FormWdSetup();
            next.Show();
            Assert.Equal(device.Port, Stubs.Field<ToolStripComboBox>(next, "toolStripCmbComNo").Text);
            // N,8,1 is the Settings default for the format.
            Assert.Equal("N,8,1", Stubs.Field<ToolStripComboBox>(next, "toolStripCmbComFm").Text);
            Assert.Equal(device.Port, RS232.PortName);
            next.Close();
        }
    }

    [Fact]
    public void ReadShowsTheDeviceAndItsSetup()
    {
        using (Device device = new Device())
        {
            FormWdSetup form = Open(device.Port);
            // Read sets the toolbar baud box to the detected rate, fills the name, version and
            // three setup boxes, enables Write and Erase, and makes the device print a banner.
            Click(form, "btnSetupRead");

            Assert.Equal("9600", Stubs.Field<ToolStripComboBox>(form, "toolStripCmbBaudRate").Text);
            Assert.StartsWith("WD-2027", Text(form, "txtDeviceName"));
            Assert.StartsWith("1.00", Text(form, "txtFwVersion"));
            Assert.Equal("9600", Text(form, "cboSetupBaudRate"));
            Assert.Equal("USA", Text(form, "cboSetupIcs"));
            Assert.Equal("PC437", Text(form, "cboSetupCodePage"));
            Assert.True(Stubs.Field<Button>(form, "btnSetupWrite").Enabled);
            Assert.True(Stubs.Field<Button>(form, "btnSetupErase").Enabled);
            // WaitFor allows the banner to arrive after the click returns.
            Assert.True(Stubs.WaitFor(() => Captured(device, "** Setup Read Ok  **")));
            form.Close();
        }
    }

    [Fact]
    public void WriteChangesTheDeviceSetupAndRestartsIt()
    {
        using (Device device = new Device())
        {
            FormWdSetup form = Open(device.Port);
            Click(form, "btnSetupRead");
            // Items are chosen by their text, so these strings must match the boxes' entries
            // exactly.
            Stubs.Field<ComboBox>(form, "cboSetupBaudRate").SelectedItem = "38400";
            Stubs.Field<ComboBox>(form, "cboSetupIcs").SelectedItem = "Germany";
            Stubs.Field<ComboBox>(form, "cboSetupCodePage").SelectedItem = "PC850";
            Click(form, "btnSetupWrite");

            // Write leaves a FormMsg titled Setup Information open until CloseAll at the end.
            Assert.Contains(Application.OpenForms.Cast<Form>(), f => f is FormMsg && f.Text == "Setup Information");
            device.WaitRestart();
            Clear(form);
            Click(form, "btnSetupRead");
            // The second read finds the device at its new rate of 38400.
            Assert.Equal("38400", Stubs.Field<ToolStripComboBox>(form, "toolStripCmbBaudRate").Text);
            Assert.Equal("38400", Text(form, "cboSetupBaudRate"));
            Assert.Equal("Germany", Text(form, "cboSetupIcs"));
            Assert.Equal("PC850", Text(form, "cboSetupCodePage"));
            // The brightness, which the tool does not edit, is left as it was.
            RS232.PortOpen();
            // Read directly on the port: index 12 still holds 4.
            Assert.Equal(4, PrinterCommands.SendSetupRead()[12]);
            CloseAll();
        }
    }

    [Fact]
    public void ResetWritesTheDefaultSetup()
    {
        using (Device device = new Device())
        {
            // Starts from a non-default setup, which the form shows as 19200 before Reset.
            WriteSetup(device, 2, 2, 2);
            FormWdSetup form = Open(device.Port);
            Click(form, "btnSetupRead");
            Assert.Equal("19200", Text(form, "cboSetupBaudRate"));
            // Erase brings the device back to 9600, USA and PC437, the same values a fresh device
            // reads.
            Click(form, "btnSetupErase");

            Assert.Contains(Application.OpenForms.Cast<Form>(), f => f is FormMsg);
            device.WaitRestart();
            Clear(form);
            Click(form, "btnSetupRead");
            Assert.Equal("9600", Stubs.Field<ToolStripComboBox>(form, "toolStripCmbBaudRate").Text);
            Assert.Equal("USA", Text(form, "cboSetupIcs"));
            Assert.Equal("PC437", Text(form, "cboSetupCodePage"));
            CloseAll();
        }
    }

    [Fact]
    public void AutoBaudFindsTheDeviceBaudOrNone()
    {
        using (Device device = new Device())
        {
            // Baud index 4 is 115200, which auto-baud finds and returns.
            WriteSetup(device, 0xFF, 0xFF, 4);
            RS232.PortOpen();
            Assert.Equal(115200, PrinterCommands.AutoBaudrateToPrinter());
            RS232.PortClose();

            // 4800 is not among the rates tried.
            WriteSetup(device, 0xFF, 0xFF, 0);
            RS232.PortOpen();
            // 0 means no tried rate got an answer.
            Assert.Equal(0, PrinterCommands.AutoBaudrateToPrinter());
            RS232.PortClose();
        }
    }

    [Fact]
    public void BlockWithoutHeaderLeavesWriteDisabled()
    {
        using (Device device = new Device())
        {
            // Header bytes written as 00 rather than FF: the name still reads, but the setup boxes
            // show Default and Write and Erase stay disabled.
            WriteSetup(device, 0xFF, 0xFF, 0xFF, 0x00);
            FormWdSetup form = Open(device.Port);
            Click(form, "btnSetupRead");

            Assert.StartsWith("WD-2027", Text(form, "txtDeviceName"));
            Assert.Equal("Default", Text(form, "cboSetupIcs"));
            Assert.False(Stubs.Field<Button>(form, "btnSetupWrite").Enabled);
            Assert.False(Stubs.Field<Button>(form, "btnSetupErase").Enabled);
            form.Close();
        }
    }

    [Fact]
    public void ReceiveWaitsEndByNulCountIdleOrTimeOut()
    {
        using (Device device = new Device())
        {
            RS232.PortName = device.Port;
            RS232.SetPortBaudRate(9600);
            Assert.True(RS232.PortOpen());

            // Cleared before each request so that only its reply is read.
            RS232.ClearReceiveBuffer();
            RS232.SetDataModeText();
            RS232.WriteByte(StarCom.ReadPrinterName, 0, 3);
            // In text mode, the NUL-ended read returns the name with its trailing NUL kept.
            Assert.Equal("WD-2027\0", RS232.CheckRxBufferToStringCheckEndByNull());

            RS232.ClearReceiveBuffer();
            RS232.WriteString(PrinterCommands.comFlashRequest);
            // The comFlashRequest reply is drained by one NUL-ended read and then cleared before
            // the counted read.
            RS232.CheckRxBufferToStringCheckEndByNull();
            RS232.ClearReceiveBuffer();
            RS232.WriteString("\u001FFO");
            // The counted read returns exactly the 64 bytes asked for.
            Assert.Equal(64, RS232.CheckRxBufferToArrayCheckEndByCnt(64).Length);

            RS232.ClearReceiveBuffer();
            // 2C 01 is 300 in little-endian order, the length asked for; the idle-ended read
            // returns those 300 bytes of erased flash, all FF.
            RS232.WriteByte(new byte[] { 0x1F, 0x46, 0x72, 0, 0, 0, 0x2C, 0x01 }, 0, 8);
            byte[] page = RS232.CheckRxBufferToArray();
            Assert.Equal(300, page.Length);
            Assert.All(page, b => Assert.Equal(0xFF, b));

            // With message boxes off, an empty buffer gives an empty array and a null string with
            // no dialog to close; the flag is set back afterwards because RS232 is static.
            RS232.MsgBoxDisplay = false;
            RS232.ClearReceiveBuffer();
            Assert.Empty(RS232.CheckRxBufferToArray());
            Assert.Null(RS232.CheckRxBufferToStringCheckEndByNull());
            RS232.MsgBoxDisplay = true;
        }
    }
}
