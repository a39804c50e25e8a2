/*
 * Runs a Communicator, set up with Multizone_HW3's line end, checksum separator and allowed
 * answers, against the panel on PanelFixture's port, with one connection per test. The constructor
 * hooks every event, connects and requires the connection to be up. Dispose unhooks the static
 * DataReceived handler and disconnects, so lines from one test's Communicator don't land in a
 * later test's list. Each test sends a command list with a work type and waits on the two
 * AutoResetEvents, which WorkFinished and AnswerReceived set. It then checks the collected lines
 * by prefix, the user messages and the answer count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using ComCommunicator;
using Encoders;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Communicator as MainForm sets it up, against the panel's stand-in.
    /// </summary>
    public class CommunicatorTests : IClassFixture<PanelFixture>, IDisposable
    {
        readonly Communicator comm = new Communicator(Multizone_HW3.NewLine, Multizone_HW3.CheckSumSeparator, true);
        /// <summary>
        /// Filled on the Communicator's event thread while the test thread reads it, so both sides
        /// lock on the list itself.
        /// </summary>
        readonly List<string> received = new List<string>();
        readonly List<string> messages = new List<string>();
        /// <summary>
        /// Auto-reset: each WaitOne consumes one Set, so a test that waits twice needs two finished
        /// runs.
        /// </summary>
        readonly AutoResetEvent finished = new AutoResetEvent(false), answered = new AutoResetEvent(false);
        readonly string port;
        /// <summary>
        /// Incremented with Interlocked because AnswerReceived fires off the test thread.
        /// </summary>
        int answers;

        public CommunicatorTests(PanelFixture panel)
        {
            // DataReceived is static, so this handler also sees lines from any other Communicator;
            // the last test relies on that.
            Communicator.DataReceived += OnData;
            comm.WorkStarted += (s, e) => { };
            comm.WorkFinished += (s, e) => finished.Set();
            comm.AnswerReceived += (s, e) => { Interlocked.Increment(ref answers); answered.Set(); };
            comm.ShowMessageForUser += (s, e) => messages.Add(e.Text);
            comm.SetAllowedAnswers(Multizone_HW3.GetAllowedAnswers());
            comm.SetCheckConnectionBeforeWork(true);
            bool established = false;
            // Asserted right after Connect, so Connect must raise ConnectionEstablished before it
            // returns.
            comm.ConnectionEstablished += (s, e) => established = true;
            port = panel.PortName;
            comm.Connect(port, Handshake.None);
            Assert.True(established && comm.ConnectionStatus());
        }

        void OnData(object sender, Communicator.DataReceivedEventArgs e)
        {
            lock (received) received.Add(e.MessageText);
        }

        List<string> Received(string prefix)
        {
            // Copies the matches while holding the lock, so callers get a snapshot that later
            // lines can't change.
            lock (received) return received.Where(r => r.StartsWith(prefix)).ToList();
        }

        public void Dispose()
        {
            Communicator.DataReceived -= OnData;
            comm.Disconnect();
        }

        [Fact]
        public void WriteGetsDoneForEachLineAndReadDeliversStoredValues()
        {
            // owner 1: +380501234567, "Иван Петров"
            comm.SendData(new List<string> {
                "SET00111338050123456711111111111111111111111000002101100011111111546E6C79415B717E7C7A6EQQQQQQQQ",
                "SET1111111010300001000128064E817A704101QQQQQQQQQQQQQQQQQQ", "SETx" }, Communicator.WorkTypes.Write);
            Assert.True(finished.WaitOne(10000));
            // Each of the three SET lines, the short "SETx" included, must be acknowledged by its
            // own DONE! line.
            Assert.Equal(3, Received("DONE!").Count);
            Assert.Equal(new[] { "Настройки успешно записаны" }, messages);

            comm.SendData(new List<string> { "GET000", "GET10" }, Communicator.WorkTypes.Read);
            Assert.True(finished.WaitOne(10000));
            Assert.Equal("owner0011303080005000102030405060711111111111111111111111000001201100011111111546E6C79415B717E7C7A6EQQQQQQQQ|15831",
                Received("owner").Single());
            Multizone_HW3.WiredZone zone = new Multizone_HW3.WiredZone(Received("zone").Single());
            Assert.True(zone.on_guard);
            // Five answers: the three DONE! lines from the write, plus the owner and zone replies
            // from the read.
            Assert.Equal(5, answers);
        }

        [Fact]
        public void SendDataReplacesARunStillWaiting()
        {
            comm.SendData(new List<string> { "GET000" }, Communicator.WorkTypes.Read);
            Assert.True(answered.WaitOne(10000));
            // Sent once the first reply is in, while the first run is still going; the expected
            // result is only this run's zone line and a finish with no user message.
            comm.SendData(new List<string> { "GETz1" }, Communicator.WorkTypes.Read);
            Assert.True(finished.WaitOne(10000));
            Assert.Single(Received("s_zone1"));
            Assert.Empty(messages);
        }

        [Fact]
        public void CommandWithAnswerDeliversEachAnswerOnce()
        {
            comm.SendData(new List<string> { Multizone_HW3.GetAddKeyboardCommand() }, Communicator.WorkTypes.CommandWithAnswer);
            // Polls for up to five seconds (50 × 100 ms) for the reply line instead of waiting on
            // WorkFinished; the disable command sent afterwards is the one awaited through
            // WorkFinished.
            for (int i = 0; i < 50 && Received("fwdc").Count == 0; i++) Thread.Sleep(100);
            Assert.Single(Received("DONE!"));
            // The reply must be "fwdc70", then six hex digits, then "004001004" and the "|" before
            // its checksum, and it must arrive only once.
            Assert.Matches("^fwdc70[0-9A-F]{6}004001004\\|", Received("fwdc").Single());
            comm.SendData(new List<string> { Multizone_HW3.GetDisableCommand() }, Communicator.WorkTypes.CommandWithAnswer);
            Assert.True(finished.WaitOne(10000));
        }

        [Fact]
        public void PartOfALineIsNoAnswer()
        {
            // "GETx" gets no reply; the panel's end of the pair (stubs/start-panel.sh) then sends a
            // line start with no line end.
            comm.SendData(new List<string> { "GET000", "GETx" }, Communicator.WorkTypes.Read);
            Assert.True(answered.WaitOne(10000));
            // Gives the GETx try time to start before the stray byte goes in.
            Thread.Sleep(300);
            // The panel end's file is named after the port name with its first 11 characters
            // dropped; a single 'o' is written to it with no line end after it.
            using (FileStream panelEnd = new FileStream(Path.Combine(Path.GetTempPath(), "panel-" + port.Substring(11)), FileMode.Open, FileAccess.Write, FileShare.ReadWrite))
                panelEnd.Write(new byte[] { (byte)'o' }, 0, 1);
            // A partial line must raise no answer within three seconds, and the owner line stays
            // the only one.
            Assert.False(answered.WaitOne(3000));
            Assert.Single(Received("owner"));
        }

        [Fact]
        public void WriteThatFailsOnEachTryIsReportedAsFailed()
        {
            // The port closed as the run starts makes each try throw, as a port lost mid-write would.
            comm.WorkStarted += (s, e) => comm.Disconnect();
            comm.SendData(new List<string> { "SETx" }, Communicator.WorkTypes.Write);
            Assert.True(finished.WaitOne(10000));
            Assert.Equal(new[] { "Часть настроек записать неудалось" }, messages);
        }

        [Fact]
        public void SendDataNeedsNoWorkOrAnswerHandlers()
        {
            // Frees the port held by the fixture's Communicator before the bare one opens it.
            comm.Disconnect();
            Communicator bare = new Communicator(Multizone_HW3.NewLine, Multizone_HW3.CheckSumSeparator, true);
            bare.Connect(port, Handshake.None);
            bare.SendData(new List<string> { "GET000" }, Communicator.WorkTypes.Read);
            // With no WorkFinished handler there is nothing to wait on, so a fixed three seconds
            // is allowed.
            Thread.Sleep(3000);
            bare.Disconnect();
            Assert.Single(Received("owner"));
        }
    }
}
