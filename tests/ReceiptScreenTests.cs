using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using eReceiptQuickDEMO;
using Xunit;

// E1 to E8: the eReceipt screens' own handlers, printing to the stand-in device.
public class ReceiptScreenTests
{
    static readonly byte[] Cut = { 0x1B, 0x6D };

    static T Show<T>(T form) where T : Form
    {
        form.Show();
        Application.DoEvents();
        return form;
    }

    static void Click(Form form, string button)
    {
        Stubs.Field<Button>(form, button).PerformClick();
    }

    // A sample receipt, as the screen's own DEMOReceipt class builds it.
    static byte[] Sample(Type screen, string receipt)
    {
        Type builder = screen.GetNestedType("DEMOReceipt", BindingFlags.NonPublic);
        return (byte[])builder.GetMethod(receipt).Invoke(Activator.CreateInstance(builder), null);
    }

    static byte[] Join(params byte[][] parts)
    {
        return parts.SelectMany(p => p).ToArray();
    }

    static int Count(byte[] data, string text)
    {
        string all = Encoding.GetEncoding("iso-8859-1").GetString(data);
        int n = 0;
        for (int i = all.IndexOf(text); i >= 0; i = all.IndexOf(text, i + 1))
            n++;
        return n;
    }

    // Runs a screen's keep-alive test (start: its button) until the device has received more
    // than stopAfter bytes, then stops it once (stop: clearing _KeepAlive, as the stop button's
    // OK does).
    static void KeepAlive(Form form, Device device, int stopAfter, Action start = null, Action stop = null)
    {
        Timer timer = new Timer { Interval = 20 };
        timer.Tick += (s, e) =>
        {
            if (device.Captured().Length <= stopAfter)
                return;
            timer.Stop();
            (stop ?? (() => Stubs.SetField(form, "_KeepAlive", false)))();
        };
        timer.Start();
        (start ?? (() => Click(form, "btnEMCTest")))();
        timer.Stop();
    }

    // A screen on a port that does not open: runs its print and returns the boxes it showed.
    static List<string> PrintToMissingPort(Form form, Action print)
    {
        Show(form);
        List<string> boxes = Stubs.ClosingMessageBoxes(print);
        form.Close();
        return boxes;
    }

    static byte[] KeepAliveSample(int from, int count)
    {
        return Enumerable.Range(0x20 + from, count).Select(i => (byte)i).ToArray();
    }

    [Fact]
    public void SingleReceiptPrintsTheEInvoiceAndCuts()
    {
        using (Device device = new Device())
        {
            frmDEMOstd form = Show(new frmDEMOstd(device.Port));
            Click(form, "btnSingleReceipt");

            Assert.True(Stubs.WaitFor(() => device.Captured().Length >= 2));
            Assert.Equal(Join(Sample(typeof(frmDEMOstd), "eReceiptVersion92QR"), Cut), device.Captured());
            form.Close();
        }
        // The port never becomes ready: the error is shown and the button comes back.
        frmDEMOstd lost = new frmDEMOstd("/dev/ttyUSB69");
        Assert.Contains("COM Status....", PrintToMissingPort(lost, () => Click(lost, "btnSingleReceipt")));
        Assert.True(Stubs.Field<Button>(lost, "btnSingleReceipt").Enabled);
    }

    [Fact]
    public void BatchPrintsNReceiptsEachCutAndSpaced()
    {
        using (Device device = new Device())
        {
            frmDEMOstd form = Show(new frmDEMOstd(device.Port));
            Stubs.Field<HScrollBar>(form, "hScrollBar").Value = 3;
            Stubs.Field<HScrollBar>(form, "scrollInterval").Value = 2;
            Assert.Equal("3 Receipts", Stubs.Field<Button>(form, "btnCustomized").Text);

            // What "N Receipts" runs once its confirm box is answered OK.
            DateTime start = DateTime.Now;
            Stubs.SetField(form, "_KeepAlive", true);
            Stubs.Call(form, "DoPrintReceipt", 3, true);

            byte[] one = Join(Sample(typeof(frmDEMOstd), "eReceiptVersion92QR"), Cut);
            Assert.Equal(Join(one, one, one), device.Captured());
            Assert.True(DateTime.Now - start >= TimeSpan.FromSeconds(4));
            form.Close();
        }
    }

    [Fact]
    public void KeepAliveSendsThePassesInTurnUntilStopped()
    {
        using (Device device = new Device())
        {
            frmDEMOstd form = Show(new frmDEMOstd(device.Port));
            Stubs.Field<HScrollBar>(form, "scrollInterval").Value = 1;
            string go = Stubs.Field<Button>(form, "btnEMCTest").Text;
            KeepAlive(form, device, 34);

            // The second pass starts at byte 34 of the sample; the test ends after it.
            Assert.Equal(KeepAliveSample(0, 68), device.Captured());
            Assert.Equal(go, Stubs.Field<Button>(form, "btnEMCTest").Text);
            Assert.True(Stubs.Field<Button>(form, "btnSingleReceipt").Enabled);
            form.Close();

            // Closing the window ends the test too.
            form = Show(new frmDEMOstd(device.Port));
            KeepAlive(form, device, 68, stop: form.Close);
            Assert.Equal(KeepAliveSample(0, 68).Concat(KeepAliveSample(0, 34)), device.Captured());
        }
    }

    [Fact]
    public void PromoBatchPrintsCopiesAndOneCutAfterTheLast()
    {
        using (Device device = new Device())
        {
            frmWELNELIX form = Show(new frmWELNELIX(device.Port));
            Assert.Equal("Thermal Printer DEMO on " + device.Port + ".", form.Text);
            Stubs.Field<HScrollBar>(form, "hScrollBar").Value = 2;

            // What "N Receipts" runs once its confirm box is answered OK.
            Stubs.SetField(form, "_KeepAlive", true);
            Stubs.Call(form, "DoPrintReceipt", 2, true);

            byte[] printed = device.Captured();
            Assert.Equal(2, Count(printed, "---------------SPECIAL PROMOTION----------------"));
            // Copies come out as one strip: the only cut follows the last one's feed.
            Assert.Equal(new byte[] { 0x1B, 0x4A, 85 }.Concat(Cut), printed.Skip(printed.Length - 5));
            Assert.Equal(1, Count(printed, "\x1B\x6D"));
            form.Close();
        }
        // The port never becomes ready for the cut: the error is shown and the print ends.
        frmWELNELIX lost = new frmWELNELIX("/dev/ttyUSB69");
        Assert.Contains("COM Status....", PrintToMissingPort(lost, () => Stubs.Call(lost, "DoPrintReceipt", 1, true)));
    }

    [Fact]
    public void PromoKeepAliveSendsOnePassThenStops()
    {
        using (Device device = new Device())
        {
            frmWELNELIX form = Show(new frmWELNELIX(device.Port));
            Stubs.Field<HScrollBar>(form, "scrollInterval").Value = 1;
            bool customEnabled = true;
            KeepAlive(form, device, 0, stop: () =>
            {
                customEnabled = Stubs.Field<Button>(form, "btnCustomized").Enabled;
                Stubs.SetField(form, "_KeepAlive", false);
            });

            Assert.Equal(KeepAliveSample(0, 34), device.Captured());
            Assert.True(Stubs.Field<Button>(form, "btnEMCTest").Enabled);
            // No other print could start while the test ran.
            Assert.False(customEnabled);

            // With no time left in the run window, the pass still goes out whole.
            KeepAlive(form, device, 34, () => Stubs.Call(form, "DoPrintTest", KeepAliveSample(0, 96), 34, 0, 1));
            // Closing the window ends the test.
            KeepAlive(form, device, 68, stop: form.Close);
            byte[] pass = KeepAliveSample(0, 34);
            Assert.Equal(Join(pass, pass, pass), device.Captured());
        }
    }

    [Fact]
    public void PrinterToolkitButtonsSendTheirCommands()
    {
        using (Device device = new Device())
        {
            frmT810Config form = Show(new frmT810Config(device.Port));
            Click(form, "btnSelftest");
            Click(form, "btnHexdump");
            Click(form, "btnFormfeed");
            Click(form, "btnDEMOReceipt");
            Click(form, "btnDEMOQRCode");

            byte[] printed = device.Captured();
            byte[] commands = { 0x1D, 0x28, 0x41, 0x02, 0x00, 0x00, 0x02, 0x1D, 0x28, 0x41, 0x02, 0x00, 0x00, 0x01, 0x1D, 0x0C, 0x1B, 0x69 };
            Assert.Equal(commands, printed.Take(commands.Length));
            Assert.Equal(1, Count(printed, "eReceipts DEMO - 1656-8439"));
            byte[] page = Sample(typeof(frmT810Config), "standard");
            Assert.Equal(page, printed.Skip(printed.Length - page.Length));
            form.Close();
        }
    }

    [Fact]
    public void CustomerDisplayShowsFourLines()
    {
        using (Device device = new Device())
        {
            frmWD304 form = Show(new frmWD304(device.Port));
            string[] lines = { "いらっしゃいませ", "Total 1,200", "カード", "ありがとう" };
            for (int i = 0; i < 4; i++)
                Stubs.Field<TextBox>(form, "txtLine" + (i + 1)).Text = lines[i];
            Click(form, "btnSend");

            Encoding sjis = Encoding.GetEncoding("shift_jis");
            byte[] expected = new byte[] { 0x1B, 0x40, 0x1B, 0x74, 0x01, 0x1B, 0x52, 0x08 }
                .Concat(Enumerable.Range(0, 4).SelectMany(i => new byte[] { 0x1F, 0x24, 0x01, (byte)(i + 1) }.Concat(sjis.GetBytes(lines[i]))))
                .ToArray();
            Assert.Equal(expected, device.Captured());
            form.Close();
        }
    }

    [Fact]
    public void BinFileWrittenToTheFolderIsPrinted()
    {
        using (Device device = new Device())
        {
            string folder = Stubs.TempDir();
            frmRESTful form = new frmRESTful(device.Port);
            // The folder its button would pick.
            Stubs.SetField(form, "_TargetFolder", folder);
            Show(form);

            byte[] receipt = Encoding.ASCII.GetBytes("RECEIPT 42\r\n\x1Bm");
            File.WriteAllBytes(Path.Combine(folder, "order.bin"), receipt);
            File.WriteAllText(Path.Combine(folder, "note.txt"), "not printed");

            byte[] expected = new byte[] { 0x1B, 0x40, 0x1B, 0x74, 0x01, 0x1B, 0x52, 0x08 }.Concat(receipt).ToArray();
            Assert.True(Stubs.WaitFor(() => device.Captured().Length >= expected.Length, 10000));
            Assert.Equal(expected, device.Captured().Take(expected.Length));
            Assert.Equal(0, Count(device.Captured(), "not printed"));
            Assert.Equal("order.bin", Stubs.Field<TextBox>(form, "txtLog").Text);
            form.Close();
        }
    }
}
