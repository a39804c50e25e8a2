/*
 * Integration tests that drive the configurator's main form through MainFormRunner, always
 * touching controls from the form's UI thread via Invoke, and reaching private handlers and fields
 * by reflection. The first test writes a configuration to the panel behind the fixture's port,
 * then runs the three state refreshes and checks the grids they fill. The other tests work on
 * ToolTipProvider's static fields, which persist between tests. Each one therefore nulls TipTimer
 * before SubscribeToEvents, so the provider starts from a known state no matter which test ran
 * before.
 */
using System;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ConfiguratorV2;
using Encoders;
using Xunit;

namespace Tests
{
    /// <summary>"Состояние системы": the three refreshes against the stand-in, and the tooltips.</summary>
    public class SystemStateTests : IClassFixture<PanelFixture>
    {
        /// <summary>
        /// Shared by every test in the class through IClassFixture, so all of them talk to the same
        /// port.
        /// </summary>
        PanelFixture Panel;

        public SystemStateTests(PanelFixture panel)
        {
            Panel = panel;
        }

        [Fact]
        public void RefreshesFillTheStateTables()
        {
            using (var app = new MainFormRunner())
            {
                app.ConnectAndRead(Panel.PortName);
                DeviceModel model = app.Model;
                // The two wired zones account for the two rows expected in dgvWiredZonesState
                // later in the test.
                model.GetNewWiredZone().on_guard = true;
                model.GetNewWiredZone().on_guard = true;
                Multizone_HW3.RadioZone zone = model.GetNewRadioZone();
                zone.on_guard = true;
                var motion = Multizone_HW3.GetSensorTypes().First(t => t.FirstByte == 0x40);
                Assert.True(model.AddSensorToZone((byte)zone.Id, 0x40000001, motion, "Движение 1"));
                Assert.True(model.AddSensorToZone((byte)zone.Id, 0x40000002, motion, "Движение 2"));
                // The next zone id must have no sensors, which shows the two additions above
                // landed only in zone.Id.
                Assert.Empty(model.GetActiveRadioSensors((byte)(zone.Id + 1)));
                model.Keyboards[0].active = true;
                model.Keyboards[0].code_crc16 = 0x70ABCDEF;
                foreach (int fob in new[] { 2, 5 })
                {
                    // Fob indices 2 and 5 get codes 0x10AA0002 and 0x10AA0005, and are later
                    // expected with global ids 3 and 6.
                    model.Breloks[fob].active = true;
                    model.Breloks[fob].code_crc16 = 0x10AA0000 + (uint)fob;
                }
                // An AutoResetEvent releases one WaitOne per Set. The write and each refresh must
                // each raise their own WorkFinished. Subscribing before Write keeps the first
                // signal from being missed.
                var finished = new AutoResetEvent(false);
                app.Form.Comm.WorkFinished += (s, e) => finished.Set();
                app.Write();
                Assert.True(finished.WaitOne(10000));

                CtrlSystemState state = null;
                app.Form.Invoke((MethodInvoker)(() =>
                {
                    ((ToolStripButton)MainFormRunner.Field(app.Form, "tsBtnSystemState")).PerformClick();
                    state = ((Control)MainFormRunner.Field(app.Form, "panelMainForm")).Controls.OfType<CtrlSystemState>().Single();
                }));
                Func<string, DataGridView> grid = name => (DataGridView)MainFormRunner.Field(state, name);
                foreach (var refresh in new[] { "btnUpdateWZones", "btnUpdateRSensors", "btnUpdateEnviroment" })
                {
                    // The click handlers are private instance methods. They are called with a null
                    // sender, one at a time, each waiting up to 60 s for its own WorkFinished.
                    var click = typeof(CtrlSystemState).GetMethod(refresh + "_Click", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                    app.Form.Invoke((MethodInvoker)(() => click.Invoke(state, new object[] { null, EventArgs.Empty })));
                    Assert.True(finished.WaitOne(60000));
                }

                app.Form.Invoke((MethodInvoker)(() =>
                {
                    Assert.Equal(2, grid("dgvWiredZonesState").Rows.Count);
                    var rows = grid("dgvRadioSensorsState").Rows.Cast<DataGridViewRow>().ToList();
                    Assert.Equal(new[] { "Движение 1", "Движение 2" }, rows.Take(2).Select(r => (string)r.Cells["RSensorName"].Value));
                    // Codes appear as eight uppercase hex digits with no prefix, e.g. 0x40000001
                    // becomes "40000001".
                    Assert.Equal(new[] { "40000001", "40000002" }, rows.Take(2).Select(r => (string)r.Cells["RSensorCodeCRC16"].Value));
                    Assert.All(rows.Take(2), r => Assert.Equal(motion.Name, r.Cells["RSensorType"].Value));
                    // Five rows in all: the two motion sensors, then three more. Skipping the
                    // first three leaves the fobs, whose global ids are their indices plus one: 2
                    // gives "3" and 5 gives "6".
                    Assert.Equal(5, rows.Count(r => !r.IsNewRow));
                    Assert.Equal(new[] { "3", "6" }, rows.Skip(3).Where(r => !r.IsNewRow).Select(r => r.Cells["RSensorGlobalId"].Value.ToString()));
                    Assert.Contains(grid("dgvEnviromentState").Rows.Cast<DataGridViewRow>(), r => Convert.ToString(r.Cells["txtValue"].Value).EndsWith("dbm"));
                }));

                // Another screen releases the state screen.
                app.Form.Invoke((MethodInvoker)(() => ((ToolStripButton)MainFormRunner.Field(app.Form, "tsBtnSystemSettings")).PerformClick()));
                // Checked after the Invoke returns, so the dispose has already happened on the UI
                // thread.
                Assert.True(state.IsDisposed);
            }
        }

        [Fact]
        public void TipSavedInEditorModeIsShownForItsKey()
        {
            // Tips are written into a temp copy, so the shipped resource file stays unchanged.
            string file = Path.GetTempFileName();
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "WGC_103_ToolTips.xml"), file, true);
            Type provider = typeof(MainForm).Assembly.GetType("ConfiguratorV2.ToolTipProvider");
            Func<string, FieldInfo> field = name => provider.GetField(name, BindingFlags.Static | BindingFlags.NonPublic);
            using (var app = new MainFormRunner())
            {
                ToolStripItem read = (ToolStripItem)MainFormRunner.Field(app.Form, "tsBtnRead");
                // Each hover runs InitializeProvider in the given mode with a fresh timer, and
                // places the cursor just inside tsBtnRead. The 500 ms pause lets the cursor move
                // settle before MouseEnter is raised.
                Action<ProviderMode> hover = mode =>
                {
                    app.Form.Invoke((MethodInvoker)(() =>
                    {
                        // A fresh timer on this UI thread; SubscribeToEvents then reads the file anew.
                        provider.GetMethod("InitializeProvider").Invoke(null, new object[] { file, mode });
                        field("TipTimer").SetValue(null, null);
                        provider.GetMethod("SubscribeToEvents").Invoke(null, new object[] { new Control().Controls });
                        Cursor.Position = app.Form.PointToScreen(new System.Drawing.Point(read.Bounds.Left + 5, read.Owner.Top + 5));
                    }));
                    Thread.Sleep(500);
                    app.Form.Invoke((MethodInvoker)(() => provider.GetMethod("MouseEnter").Invoke(null, new object[] { read, EventArgs.Empty })));
                };
                // In Create mode the hover opens a "ToolTipCreator" dialog. The handler types the
                // tip and clicks the dialog's only button, which saves it.
                app.OnDialog = f =>
                {
                    if (f.Text != "ToolTipCreator") return;
                    f.Controls.OfType<TextBox>().Single().Text = "Чтение настроек";
                    f.Controls.OfType<Button>().Single().PerformClick();
                };
                hover(ProviderMode.Create);
                // The save arrives asynchronously. The file is polled up to 100 times at 100 ms
                // intervals, about 10 s.
                for (int i = 0; i < 100 && !File.ReadAllText(file).Contains("Чтение настроек"); i++) Thread.Sleep(100);
                // The key is the item's name and its owner strip's name, joined by "|".
                Assert.Contains("<string>tsBtnRead|ToolStripMainForm</string>", File.ReadAllText(file));

                hover(ProviderMode.Read);
                // Gives the tip timer time to fire and show the tip before its state is read.
                Thread.Sleep(4000);
                app.Form.Invoke((MethodInvoker)(() =>
                {
                    Assert.Same(read.Owner, field("PrevParentControl").GetValue(null));
                    // CurrentToolTip's private tooltip_window must show the text saved for the
                    // same key in Create mode.
                    Assert.Equal("Чтение настроек", ((Control)MainFormRunner.Field(field("CurrentToolTip").GetValue(null), "tooltip_window")).Text);
                }));
            }
            File.Delete(file);
        }

        /// <summary>
        /// Resolved by full name from the main form's assembly. Call and Static use it for the last
        /// two tests.
        /// </summary>
        static Type Provider = typeof(MainForm).Assembly.GetType("ConfiguratorV2.ToolTipProvider");

        /// <summary>
        /// Finds a static method, public or not, by name and invokes it with no target. The params
        /// array carries its arguments in order.
        /// </summary>
        static object Call(string method, params object[] args)
        {
            return Provider.GetMethod(method, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, args);
        }

        static FieldInfo Static(string name)
        {
            // Only non-public static fields are searched.
            return Provider.GetField(name, BindingFlags.Static | BindingFlags.NonPublic);
        }

        [Fact]
        public void WaitOfAButtonEndsWhenItsDialogIsClosedAndDisposed()
        {
            using (var app = new MainFormRunner())
            {
                app.Form.Invoke((MethodInvoker)(() =>
                {
                    Form dialog = new Form();
                    Button ok = new Button { Name = "btnOk" };
                    dialog.Controls.Add(ok);
                    // A separator at a menu's top level is skipped.
                    MenuStrip menu = new MenuStrip();
                    menu.Items.AddRange(new ToolStripItem[] { new ToolStripSeparator(), new ToolStripMenuItem("Файл") });
                    dialog.Controls.Add(menu);
                    Call("SubscribeToEvents", dialog.Controls);
                    dialog.Show();
                    Call("MouseEnter", ok, EventArgs.Empty);
                    dialog.Close();
                    dialog.Dispose();
                    // After MouseEnter starts a pending tip for btnOk, closing and disposing its
                    // dialog must leave the timer stopped.
                    Assert.False(((System.Windows.Forms.Timer)Static("TipTimer").GetValue(null)).Enabled);
                }));
            }
        }

        [Fact]
        public void TipPendingOffTheProgramsWindowsShowsNothing()
        {
            using (var app = new MainFormRunner())
            {
                app.Form.Invoke((MethodInvoker)(() =>
                {
                    // With the form at (50,50) and the cursor at (10,10), the pointer sits outside
                    // the program's windows.
                    app.Form.Location = new System.Drawing.Point(50, 50);
                    Cursor.Position = new System.Drawing.Point(10, 10);
                }));
                Thread.Sleep(500);
                app.Form.Invoke((MethodInvoker)(() =>
                {
                    // The shipped tips, read anew by the first SubscribeToEvents of a fresh timer.
                    Call("InitializeProvider", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "WGC_103_ToolTips.xml"), ProviderMode.Read);
                    Static("TipTimer").SetValue(null, null);
                    Call("SubscribeToEvents", new Control().Controls);
                    // Cleared, so any value after the tick could only come from that tick.
                    Static("ParentControl").SetValue(null, null);
                    Call("MouseEnter", MainFormRunner.Field(app.Form, "tsBtnRead"), EventArgs.Empty);
                    // The wait passes.
                    Call("TipTimer_Tick", null, EventArgs.Empty);
                    // The tick found no program window under the cursor, so ParentControl stays
                    // null and no tip is shown.
                    Assert.Null(Static("ParentControl").GetValue(null));
                }));
            }
        }
    }
}
