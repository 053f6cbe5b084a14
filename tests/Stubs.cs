using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

public static class Stubs
{
    /// <summary>
    /// The checkout's stubs folder, found above the test assembly.
    /// </summary>
    public static string Folder()
    {
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        while (!Directory.Exists(Path.Combine(dir, "stubs")))
            dir = Path.GetDirectoryName(dir.TrimEnd('/'));
        return Path.Combine(dir, "stubs");
    }

    /// <summary>
    /// A new empty folder.
    /// </summary>
    public static string TempDir()
    {
        string dir = Path.Combine(Path.GetTempPath(), "tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>
    /// A private field of a form, such as one of its controls.
    /// </summary>
    public static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    public static void SetField(object owner, string name, object value)
    {
        owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(owner, value);
    }

    /// <summary>
    /// Calls a private method of a form, such as the handler an event is wired to.
    /// </summary>
    public static object Call(object owner, string name, params object[] args)
    {
        return owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
    }

    /// <summary>
    /// Runs an error path, closing each message box it shows; returns their captions.
    /// </summary>
    public static List<string> ClosingMessageBoxes(Action action)
    {
        List<string> shown = new List<string>();
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
            {
                shown.Add(box.Text);
                box.Close();
            }
        };
        timer.Start();
        try
        {
            action();
        }
        finally
        {
            timer.Dispose();
        }
        return shown;
    }

    /// <summary>
    /// Pumps the message queue until done() holds or the time runs out; returns done().
    /// </summary>
    public static bool WaitFor(Func<bool> done, int milliseconds = 5000)
    {
        DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
        while (!done() && DateTime.Now < end)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
        return done();
    }
}

/// <summary>
/// The stand-in device (stubs/device.py) on its own pseudo-terminal, with its capture file.
/// </summary>
public sealed class Device : IDisposable
{
    static int count;
    public readonly string Port;
    readonly string capture;
    readonly Process process;

    public Device(string options = "")
    {
        Port = "/dev/ttyUSB" + (70 + Interlocked.Increment(ref count));
        capture = Path.Combine(Stubs.TempDir(), "capture");
        ProcessStartInfo start = new ProcessStartInfo("python3",
            string.Format("\"{0}\" --link {1} --capture \"{2}\" {3}", Path.Combine(Stubs.Folder(), "device.py"), Port, capture, options));
        start.UseShellExecute = false;
        process = Process.Start(start);
        if (!Stubs.WaitFor(() => File.Exists(Port)))
            throw new InvalidOperationException("the stand-in device did not start on " + Port);
    }

    /// <summary>
    /// Waits while the device restarts: its port goes away and comes back.
    /// </summary>
    public void WaitRestart()
    {
        Stubs.WaitFor(() => !File.Exists(Port), 3000);
        if (!Stubs.WaitFor(() => File.Exists(Port), 5000))
            throw new InvalidOperationException("the stand-in device did not come back on " + Port);
    }

    /// <summary>
    /// Every byte the device has received.
    /// </summary>
    public byte[] Captured()
    {
        return File.Exists(capture) ? File.ReadAllBytes(capture) : new byte[0];
    }

    public void Dispose()
    {
        RS232.PortClose();
        process.Kill();
        process.WaitForExit();
        File.Delete(Port);
    }
}
