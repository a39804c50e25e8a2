/*
 * Checks SWLoader_Tracker_v1's flash write against a scripted device on a socat pseudo-terminal
 * pair. Write lays out the image file as FillFlash reads it, links a /dev/ttyUSB name to the
 * loader's end and a temp path to the device's end, and plays the device on a background thread.
 * That thread records each accepted page by index and each accepted settings byte by address. The
 * tests pass a reject predicate to make the device refuse chosen items. They check that a refusal
 * leads to a resend, and that a byte refused on every try ends in WritingError, not WriteComplete.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using SWLoader;
using Xunit;

namespace Tests
{
    public class LoaderTests
    {
        /// <summary>
        /// Counts the pairs made in this process, so that each Write gets its own port and device
        /// names.
        /// </summary>
        static int pairs;

        // Writes the image through the loader to a scripted device on a socat pseudo serial pair. The
        // device answers as the panel's stand-in does, but '?' to each page ("P" + index) or settings
        // byte ("B" + address) that reject names. Returns the loader's events once it raised
        // WriteComplete or WriteSuspend (or after 30 s), and what the device accepted.
        static List<string> Write(byte[] program, byte[] settings, Func<string, bool> reject, out byte[] gotProgram, out byte[] gotSettings)
        {
            string file = Path.GetTempFileName();
            using (var w = new BinaryWriter(File.Create(file)))
            {
                w.Write(program.Length); w.Write(program);
                w.Write(settings.Length); w.Write(settings);
            }
            // Process id × 1000 + 500 + the counter; for example, process 42's first pair gets
            // 42501.
            long id = Process.GetCurrentProcess().Id * 1000L + 500 + Interlocked.Increment(ref pairs);
            string port = "/dev/ttyUSB" + id, device = Path.Combine(Path.GetTempPath(), "loader-" + id);
            Process socat = Process.Start("socat", "pty,raw,echo=0,link=" + port + " pty,raw,echo=0,link=" + device);
            // Waits up to five seconds (50 × 100 ms) for socat to create both links.
            for (int i = 0; i < 50 && !(File.Exists(port) && File.Exists(device)); i++) Thread.Sleep(100);
            var pages = new SortedDictionary<int, byte[]>();
            var bytes = new SortedDictionary<int, byte>();
            // A one-byte buffer keeps reads and writes from being held back in the stream.
            var input = new FileStream(device, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            var output = new FileStream(device, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
            // End of stream throws, which ends the device thread through the catch below.
            Func<int, byte[]> read = n => Enumerable.Range(0, n).Select(i =>
            {
                int c = input.ReadByte();
                if (c < 0) throw new EndOfStreamException();
                return (byte)c;
            }).ToArray();
            Action<string> send = s => { output.Write(Encoding.ASCII.GetBytes(s), 0, s.Length); output.Flush(); };
            new Thread(() =>
            {
                try
                {
                    // Answers the loader's three opening bytes with "D", "BOOT1" and "C", in that
                    // order.
                    read(1); send("D"); read(1); send("BOOT1"); read(1); send("C");
                    while (true)
                    {
                        Thread.Sleep(120);
                        send("P");
                        // Each page arrives as a big-endian index (0xFFFF ends the program), then
                        // a big-endian length, the data and one trailing byte that is read but not
                        // checked; a head of 00 01 is page 1.
                        byte[] head = read(2);
                        if (head[0] == 0xFF && head[1] == 0xFF) break;
                        byte[] len = read(2);
                        byte[] data = read((len[0] << 8) | len[1]);
                        read(1);
                        bool ok = !reject("P" + ((head[0] << 8) | head[1]));
                        // Keyed by index, so a resent page overwrites the refused try; the
                        // dictionary is sorted, so the pages join in order for gotProgram.
                        if (ok) pages[(head[0] << 8) | head[1]] = data;
                        send(ok ? "!" : "?");
                    }
                    send("OK");
                    while (true)
                    {
                        Thread.Sleep(120);
                        // Each settings byte arrives as a big-endian address (0xFFFF ends the
                        // list), then two bytes of which only the first is kept.
                        send("B");
                        byte[] address = read(2);
                        if (address[0] == 0xFF && address[1] == 0xFF) break;
                        byte[] value = read(2);
                        bool ok = !reject("B" + ((address[0] << 8) | address[1]));
                        if (ok) bytes[(address[0] << 8) | address[1]] = value[0];
                        send(ok ? "!" : "?");
                    }
                }
                catch (Exception) { }
                finally { input.Dispose(); output.Dispose(); }
            }) { IsBackground = true }.Start();

            var events = new List<string>();
            var end = new ManualResetEvent(false);
            var loader = new SWLoader_Tracker_v1(port);
            loader.WritingError += (s, e) => events.Add("WritingError");
            loader.WriteComplete += (s, e) => { events.Add("WriteComplete"); end.Set(); };
            loader.WriteSuspend += (s, e) => { events.Add("WriteSuspend"); end.Set(); };
            loader.FillFlash(file);
            // WriteFlash returning true only means the write has started; the outcome comes
            // through the events.
            Assert.True(loader.WriteFlash(port));
            // The wait's result is not checked, so after a timeout Write returns whatever events
            // arrived.
            end.WaitOne(30000);
            gotProgram = pages.Values.SelectMany(p => p).ToArray();
            gotSettings = bytes.Values.ToArray();
            socat.Kill();
            socat.WaitForExit();
            File.Delete(file);
            return events;
        }

        [Fact]
        public void RejectedLastPageAndLastSettingsByteAreSentAgain()
        {
            byte[] program = Enumerable.Range(0, 300).Select(i => (byte)i).ToArray(), settings = { 7, 8, 9 };
            var rejected = new HashSet<string>();
            byte[] gotProgram, gotSettings;
            // HashSet.Add is true only the first time, so page 1 (the last page of 300 bytes) and
            // settings byte 2 are each refused once and then accepted.
            List<string> events = Write(program, settings, item => (item == "P1" || item == "B2") && rejected.Add(item), out gotProgram, out gotSettings);
            Assert.Equal(new[] { "WriteComplete" }, events);
            Assert.Equal(program, gotProgram);
            Assert.Equal(settings, gotSettings);
        }

        [Fact]
        public void SettingsByteRejectedTenTimesIsNotReportedAsComplete()
        {
            byte[] gotProgram, gotSettings;
            // Settings byte 0 is refused on every try.
            List<string> events = Write(new byte[10], new byte[] { 1, 2 }, item => item == "B0", out gotProgram, out gotSettings);
            Assert.Contains("WritingError", events);
            Assert.DoesNotContain("WriteComplete", events);
        }
    }
}
