using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

// Communicator.DataReceived is static: every test that talks to a panel sees every other's lines,
// so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts the panel's stand-in (stubs/start-panel.sh) on a pseudo serial pair of its own and
    /// stops it on Dispose. The test host must run with LD_PRELOAD=stubs/ptyshim.so for Mono's
    /// SerialPort to open PortName.
    /// </summary>
    public sealed class PanelFixture : IDisposable
    {
        static int started;
        readonly Process script, silent;

        /// <summary>Port the program opens, e.g. /dev/ttyUSB1234002.</summary>
        public string PortName { get; private set; }
        /// <summary>Port of a pseudo serial pair with nothing on its other end: a panel that never answers.</summary>
        public string SilentPortName { get; private set; }
        /// <summary>Where the stand-in writes what the firmware loader sent (int32 N, N program bytes, int32 M, M settings bytes).</summary>
        public string FlashFile { get; private set; }

        public PanelFixture()
        {
            long id = Process.GetCurrentProcess().Id * 1000L + Interlocked.Add(ref started, 2);
            PortName = "/dev/ttyUSB" + id;
            SilentPortName = "/dev/ttyUSB" + (id - 1);
            FlashFile = Path.Combine(Path.GetTempPath(), "panel-flash-" + id + ".bin");
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "start-panel.sh"))) dir = Path.GetDirectoryName(dir);
            ProcessStartInfo info = new ProcessStartInfo("bash", string.Format("\"{0}\" {1} {2} {3}",
                Path.Combine(dir, "stubs", "start-panel.sh"), PortName, Path.Combine(Path.GetTempPath(), "panel-" + id), FlashFile));
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            script = Process.Start(info);
            string line;
            while ((line = script.StandardOutput.ReadLine()) != null && !line.StartsWith("Panel stand-in ready")) { }
            if (line == null) throw new InvalidOperationException("stubs/start-panel.sh did not start the stand-in");
            new Thread(() => script.StandardOutput.ReadToEnd()) { IsBackground = true }.Start();
            silent = Process.Start("socat", "pty,raw,echo=0,link=" + SilentPortName + " pty,raw,echo=0");
            for (int i = 0; i < 50 && !File.Exists(SilentPortName); i++) Thread.Sleep(100);
        }

        public byte[] ReadFlash()
        {
            return File.ReadAllBytes(FlashFile);
        }

        public void Dispose()
        {
            Process.Start("kill", script.Id + " " + silent.Id).WaitForExit();
            script.WaitForExit(5000);
            silent.WaitForExit(5000);
            File.Delete(FlashFile);
        }
    }
}
