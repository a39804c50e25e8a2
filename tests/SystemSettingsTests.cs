/*
 * Drives a running MainForm through MainFormRunner. Each test opens the system settings screen
 * from the toolbar, reaches each page's private fields and handlers by reflection, and answers the
 * modal dialogs those handlers open through a per-type table that the runner's OnDialog hook
 * consults. Handlers are queued on the UI thread with BeginInvoke, so the test thread can go on
 * filling a dialog while the handler waits in it; EndInvoke then waits for the handler to return.
 * Connected tests edit through the pages, write to the panel, read it back and check the model.
 * Run(false) tests skip the panel and check the model directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ConfiguratorV2;
using Encoders;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The "Настройка системы" screen's jobs, run from MainForm's toolbar against the panel's
    /// stand-in: the pages' own handlers are called as clicks, their dialogs filled as a user does.
    /// </summary>
    public class SystemSettingsTests : IDisposable
    {
        // A stand-in of each test's own, started from the panel's reset state.
        PanelFixture Panel;

        public void Dispose()
        {
            // Panel exists only when Run connected.
            if (Panel != null) Panel.Dispose();
        }

        static T F<T>(object o, string name)
        {
            // Reads a named field through MainFormRunner.Field and casts it; the wrong T throws
            // InvalidCastException.
            return (T)MainFormRunner.Field(o, name);
        }

        static void Ui(MainFormRunner app, Action a)
        {
            // Invoke blocks until the action has run on the UI thread, and an exception it throws
            // comes back to the test.
            app.Form.Invoke((MethodInvoker)(() => a()));
        }

        // Toolbar "Настройка системы"; returns the page of type T.
        static T Open<T>(MainFormRunner app) where T : Control
        {
            T page = null;
            Ui(app, () =>
            {
                Control panel = F<Control>(app.Form, "panelMainForm");
                // The toolbar button is clicked only while panelMainForm is empty, so a second
                // Open reuses the screen already shown.
                if (panel.Controls.Count == 0) F<ToolStripButton>(app.Form, "tsBtnSystemSettings").PerformClick();
                // Returns the first page of type T across all tabs of the one CtrlSystemSettings.
                page = Pages(panel.Controls.OfType<CtrlSystemSettings>().Single()).OfType<T>().First();
            });
            return page;
        }

        static IEnumerable<Control> Pages(CtrlSystemSettings settings)
        {
            // Each tab page's first control is the settings page itself.
            return F<TabControl>(settings, "tabSettings").TabPages.Cast<TabPage>().Select(p => p.Controls[0]);
        }

        // Runs a page's handler on the UI thread as a click does; Start returns at once, while the
        // dialog it opens is answered.
        static IAsyncResult Start(MainFormRunner app, object target, string handler, params object[] args)
        {
            // Handlers are private instance methods; a misspelt name gives null here and fails
            // only once the queued call runs.
            MethodInfo m = target.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic);
            // With no arguments given, (null, EventArgs.Empty) are passed, which fits an (object,
            // EventArgs) click handler.
            return app.Form.BeginInvoke((MethodInvoker)(() => m.Invoke(target, args.Length > 0 ? args : new object[] { null, EventArgs.Empty })));
        }

        static void Call(MainFormRunner app, object target, string handler, params object[] args)
        {
            // Blocks until the handler returns, so every dialog it opens must already have an
            // Answer registered, or the test hangs.
            app.Form.EndInvoke(Start(app, target, handler, args));
        }

        static void ClickCell(MainFormRunner app, Control page, string grid, int row, string column)
        {
            DataGridView dgv = F<DataGridView>(page, grid);
            // The grid goes in as sender, with the column index looked up by name.
            Call(app, page, grid + "_CellClick", dgv, new DataGridViewCellEventArgs(dgv.Columns[column].Index, row));
        }

        // A typed cell value, then a click on its cell.
        static void SetCell(MainFormRunner app, Control page, string grid, int row, string column, object value)
        {
            // The value is set straight on the cell, without edit mode; the following click lets
            // the page's handler take it.
            Ui(app, () => F<DataGridView>(page, grid).Rows[row].Cells[column].Value = value);
            ClickCell(app, page, grid, row, column);
        }

        /// <summary>
        /// Answers holds the latest fill for each dialog type; Seen holds every dialog already
        /// passed to OnDialog. The test thread and the runner both touch them, so both are used
        /// under a lock on Answers.
        /// </summary>
        readonly Dictionary<Type, Action<Form>> Answers = new Dictionary<Type, Action<Form>>();
        readonly HashSet<Form> Seen = new HashSet<Form>();

        // The program, read from a stand-in of its own; each dialog it opens is answered once,
        // when it shows, by the latest Answer for its type (after the runner's tick, so that the
        // dialog's own message boxes are answered too).
        MainFormRunner Run(bool connect = true)
        {
            var app = new MainFormRunner();
            if (connect)
            {
                Panel = new PanelFixture();
                app.ConnectAndRead(Panel.PortName);
            }
            app.OnDialog = f =>
            {
                Action<Form> fill;
                // Seen.Add runs first, so a dialog that shows before an Answer for its type is
                // registered is never filled later and has to be filled by hand.
                lock (Answers) if (!Seen.Add(f) || !Answers.TryGetValue(f.GetType(), out fill)) return;
                // Queued on the dialog rather than run now, so the fill runs from the dialog's own
                // message loop once it is up.
                f.BeginInvoke((MethodInvoker)(() => fill(f)));
            };
            return app;
        }

        void Answer<T>(Action<T> fill) where T : Form
        {
            // Registering again for the same type replaces the earlier fill for dialogs shown
            // later.
            lock (Answers) Answers[typeof(T)] = f => fill((T)f);
        }

        static void Set(Form f, string field, string text)
        {
            F<Control>(f, field).Text = text;
        }

        static void Press(Form f, string button)
        {
            F<Button>(f, button).PerformClick();
        }

        static void Wait(Func<bool> done)
        {
            // Polls every 100 ms and fails the test after 30 s.
            for (DateTime end = DateTime.Now.AddSeconds(30); !done(); Thread.Sleep(100))
                Assert.True(DateTime.Now < end, "timed out");
        }

        // A device search on an open FrmNewOnOffDevice/FrmNewSensor: search, wait for the code the
        // stand-in sends, save.
        static void Search(MainFormRunner app, Form f, string search, string code, string save)
        {
            Ui(app, () => Press(f, search));
            // A code field holding eight characters is taken as the search being over.
            Wait(() => F<Control>(f, code).Text.Length == 8);
            Ui(app, () => Press(f, save));
        }

        [Fact]
        public void UsersAreAddedEditedDeletedAndReadBack()
        {
            using (var app = Run())
            {
                CtrlUsers users = Open<CtrlUsers>(app);
                foreach (string[] u in new[] { new[] { "Иван", "+380501111111" }, new[] { "Пётр", "+380502222222" } })
                {
                    Answer<FrmUserSimple>(f => { Set(f, "txtName", u[0]); Set(f, "txtPhone", u[1]); Press(f, "btnOk"); });
                    // Call returns once FrmUserSimple has closed with btnOk, so each user is in
                    // before the next Answer replaces this one.
                    Call(app, users, "btnAddUser_Click");
                }

                // A duplicate name, then a phone without "+", are refused; the third user comes in
                // through the advanced form.
                Answer<FrmUserSimple>(f => { Set(f, "txtName", "Иван"); Set(f, "txtPhone", "+380503333333"); Press(f, "btnOk"); });
                // The refused dialog stays open, so the handler is only started; the same dialog
                // is then refilled from the test thread.
                IAsyncResult adding = Start(app, users, "btnAddUser_Click");
                app.WaitFor("Пользователь с таким именем уже существует.");
                // Seen keeps the registered fill from running on this dialog again, so the test
                // edits it directly.
                FrmUserSimple simple = Application.OpenForms.OfType<FrmUserSimple>().Single();
                Ui(app, () => { Set(simple, "txtName", "Олег"); Set(simple, "txtPhone", "380503333333"); });
                // Started and not called, because a refusal shows a message that has to be waited
                // for.
                Start(app, simple, "btnOk_Click");
                app.WaitFor("Номер телефона пользователя должен начинаться");
                Answer<FrmUserAdvanced>(f => Press(f, "btnOk"));
                // With a valid phone, btnUserAdvanced opens FrmUserAdvanced, whose Ok lets the
                // pending add finish.
                Ui(app, () => { Set(simple, "txtPhone", "+380503333333"); Press(simple, "btnUserAdvanced"); });
                app.Form.EndInvoke(adding);
                Assert.Equal(new[] { "Иван", "Пётр", "Олег" }, app.Model.GetActiveOwners().Select(o => o.Name));

                // In the grid: rename Иван, change Пётр's phone; Пётр's rights and key fob in the
                // advanced form; Олег deleted.
                ClickCell(app, users, "dgvUsers", 0, "btnOwnerEdit");
                SetCell(app, users, "dgvUsers", 0, "txtOwnerName", "Иоанн");
                ClickCell(app, users, "dgvUsers", 1, "btnOwnerEdit");
                SetCell(app, users, "dgvUsers", 1, "txtOwnerPhone", "+380502222299");
                Form fob = null;
                // Unchecking the first right is what later reads back as call false; btnBrelok
                // opens a FrmNewOnOffDevice, which is captured, not filled.
                Answer<FrmUserAdvanced>(f => { F<CheckedListBox>(f, "clbRights").SetItemChecked(0, false); Set(f, "nudGroups", "3"); Press(f, "btnBrelok"); });
                Answer<FrmNewOnOffDevice>(f => fob = f);
                IAsyncResult advanced = Start(app, users, "dgvUsers_CellClick", null, new DataGridViewCellEventArgs(F<DataGridView>(users, "dgvUsers").Columns["btnOwnerAdvancedSettings"].Index, 1));
                Wait(() => fob != null);
                Search(app, fob, "btnSearchBrelok", "txtBrelokCode", "btnSaveBrelok");
                string fobCode = F<Control>(fob, "txtBrelokCode").Text;
                // The key fob dialog has to be gone and FrmUserAdvanced shown again before its Ok
                // is pressed.
                Wait(() => Application.OpenForms.OfType<FrmUserAdvanced>().Any() && fob.IsDisposed);
                Ui(app, () => Press(Application.OpenForms.OfType<FrmUserAdvanced>().Single(), "btnOk"));
                app.Form.EndInvoke(advanced);
                ClickCell(app, users, "dgvUsers", 2, "btnOwnerDelete");

                // Writes the model to the panel and reads it back, so the checks below cover what
                // the panel stored.
                app.Write();
                app.Read();
                Assert.Equal(new[] { "Иоанн", "Пётр" }, app.Model.GetActiveOwners().Select(o => o.Name));
                Assert.Equal("+380502222299", app.Model.GetOwnerById(1).Phone);
                Assert.False(app.Model.GetOwnerById(1).call);
                Assert.Equal(3, app.Model.GetOwnerById(1).groups_no);
                Assert.True(app.Model.GetOwnerById(0).call);
                Assert.True(app.Model.GetBrelokById(1).active);
                // The code shown in the form equals code_crc16 as eight uppercase hex digits.
                Assert.Equal(fobCode, app.Model.GetBrelokById(1).code_crc16.ToString("X8"));
            }
        }

        [Fact]
        public void EnterCommitsANameCellOfAnUpperRow()
        {
            using (var app = Run(false))
            {
                foreach (string name in new[] { "Иван", "Пётр" })
                {
                    // Owners are made straight in the model, as no panel is connected.
                    Multizone_HW3.Owner owner = app.Model.GetNewOwner();
                    owner.Name = name;
                    owner.owner_on = true;
                }
                CtrlUsers users = Open<CtrlUsers>(app);
                ClickCell(app, users, "dgvUsers", 0, "btnOwnerEdit");
                DataGridView grid = F<DataGridView>(users, "dgvUsers");
                // DataGridView's private Enter handling is called directly, as a key press in the
                // editor would reach it.
                MethodInfo enter = typeof(DataGridView).GetMethod("ProcessEnterKey", BindingFlags.Instance | BindingFlags.NonPublic);
                Ui(app, () =>
                {
                    grid.CurrentCell = grid.Rows[0].Cells["txtOwnerName"];
                    grid.BeginEdit(true);
                    grid.EditingControl.Text = "Иоанн";
                    enter.Invoke(grid, new object[] { Keys.Enter });
                });
                // An empty Invoke runs after everything already queued on the UI thread, so work
                // the Enter posted is done before the check.
                Ui(app, () => { });
                Assert.Equal("Иоанн", app.Model.GetOwnerById(0).Name);
            }
        }

        [Fact]
        public void ArmDisarmDevicesAreAddedEditedDeletedAndReadBack()
        {
            using (var app = Run())
            {
                // Added straight to the model so the owner lists in the device dialog have an
                // entry at index 0.
                Multizone_HW3.Owner owner = app.Model.GetNewOwner();
                owner.Name = "Иван";
                owner.Phone = "+380501111111";
                CtrlOnOffDevices devices = Open<CtrlOnOffDevices>(app);

                // A key fob and a keypad by search, an iButton by its typed code.
                foreach (string tab in new[] { "tabNewBrelok", "tabNewKeyboard", "tabNewIButton" })
                {
                    Form dev = null;
                    Answer<FrmNewOnOffDevice>(f => dev = f);
                    IAsyncResult adding = Start(app, devices, "btnAddOnOffDevice_Click");
                    Wait(() => dev != null);
                    Ui(app, () =>
                    {
                        // Every tab's fields are filled each time, but only the selected tab's
                        // save button is pressed.
                        F<TabControl>(dev, "tanNewOnOffDevice").SelectedTab = F<TabPage>(dev, tab);
                        F<ComboBox>(dev, "cmbBrelokOwner").SelectedIndex = 0;
                        F<ComboBox>(dev, "cmbIButtonOwner").SelectedIndex = 0;
                        Set(dev, "txtIButtonId", "0102030405060708");
                    });
                    if (tab == "tabNewBrelok") Search(app, dev, "btnSearchBrelok", "txtBrelokCode", "btnSaveBrelok");
                    if (tab == "tabNewKeyboard") Search(app, dev, "btnSearchKeyboard", "txtKeyboardId", "btnSaveKeyboard");
                    if (tab == "tabNewIButton") Ui(app, () => Press(dev, "btnSaveIButton"));
                    app.Form.EndInvoke(adding);
                    Assert.Equal(DialogResult.OK, dev.DialogResult);
                }
                DataGridView grid = F<DataGridView>(devices, "dgvOnOffDevices");
                // Rows are found by their type text, since the grid's order is not assumed.
                Func<string, int> row = type => grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["txtDevType"].Value == type).Index;
                Assert.Equal(3, grid.Rows.Count);

                // The iButton edited (siren output on), the keypad deleted.
                Answer<FrmNewOnOffDevice>(f => { F<CheckBox>(f, "chbIButtonSiren").Checked = true; Press(f, "btnSaveIButton"); });
                ClickCell(app, devices, "dgvOnOffDevices", row("IButton"), "btnDevEdit");
                ClickCell(app, devices, "dgvOnOffDevices", row("Клавиатура"), "btnDevDelete");

                app.Write();
                app.Read();
                Assert.True(app.Model.GetOwnerBrelok(0).active);
                Assert.Equal("0102030405060708", app.Model.GetOwnerIButton(0).button);
                Assert.True(app.Model.GetOwnerIButton(0).exit1);
                // With the keypad deleted, no keyboard in the model is active.
                Assert.DoesNotContain(app.Model.Keyboards.Values, k => k.active);
            }
        }

        [Fact]
        public void WiredZonesAreAddedEditedDeletedAndReadBack()
        {
            using (var app = Run())
            {
                CtrlWiredZones zones = Open<CtrlWiredZones>(app);
                Answer<FrmWiredZoneSimple>(f => { Set(f, "txtZoneSMS", "Дверь"); F<ComboBox>(f, "cmbZoneType").SelectedItem = "Размыкание"; Press(f, "btnOk"); });
                Call(app, zones, "btnAddWiredZone_Click");
                Answer<FrmWiredZoneSimple>(f => { Set(f, "txtZoneSMS", "Окно"); Press(f, "btnZoneAdvaced"); });
                Answer<FrmWiredZoneAdvaced>(f => { F<CheckBox>(f, "chbReley1").Checked = true; Press(f, "btnOk"); });
                Call(app, zones, "btnAddWiredZone_Click");
                Answer<FrmWiredZoneSimple>(f => { Set(f, "txtZoneSMS", "Подвал"); Press(f, "btnOk"); });
                Call(app, zones, "btnAddWiredZone_Click");
                Assert.Equal(3, F<DataGridView>(zones, "dgvWiredZones").Rows.Count);

                ClickCell(app, zones, "dgvWiredZones", 0, "btnZoneEdit");
                SetCell(app, zones, "dgvWiredZones", 0, "txtZoneMessage", "Дверь 2");
                ClickCell(app, zones, "dgvWiredZones", 0, "btnZoneEdit");
                // The type cell's list as a click opens it, the first in this program run: the zone keeps
                // its type until another item is picked and committed.
                DataGridView dgv = F<DataGridView>(zones, "dgvWiredZones");
                Ui(app, () => { dgv.CurrentCell = dgv.Rows[0].Cells["cmbZoneType"]; dgv.BeginEdit(true); });
                // Opening the type cell's editor must leave the zone's type unchanged.
                Assert.Equal("Размыкание", app.Model.GetWiredZoneById(0).ok_value);
                Ui(app, () => { ((ComboBox)dgv.EditingControl).SelectedItem = "Изменение"; dgv.EndEdit(); });
                // The click after EndEdit lets the page's handler commit the picked type.
                ClickCell(app, zones, "dgvWiredZones", 0, "cmbZoneType");
                ClickCell(app, zones, "dgvWiredZones", 2, "btnZoneDelete");

                app.Write();
                app.Read();
                // The deleted third zone must not come back; the zone with Id 3 is left out of the
                // comparison.
                Assert.Equal(new[] { "Дверь 2", "Окно" }, app.Model.GetActiveWiredZones().Where(z => z.Id != 3).Select(z => z.sms_text));
                Assert.Equal("Изменение", app.Model.GetWiredZoneById(0).ok_value);
                // chbReley1 set on the second zone reads back as Exit2 of exits 1; the first
                // zone's stays off.
                Assert.True(app.Model.GetZoneExits(1).Exit2);
                Assert.False(app.Model.GetZoneExits(0).Exit2);
            }
        }

        [Fact]
        public void RadioZonesServiceZonesAndSensorsAreEditedAndReadBack()
        {
            using (var app = Run())
            {
                CtrlRadioZones zones = Open<CtrlRadioZones>(app);
                Answer<FrmRadioZoneSimple>(f => { Set(f, "txtZoneSMS", "Кухня"); Press(f, "btnOk"); });
                Call(app, zones, "btnAddRadioZone_Click");
                Answer<FrmRadioZoneSimple>(f => { Set(f, "txtZoneSMS", "Гараж"); Press(f, "btnZoneAdvaced"); });
                Answer<FrmRadioZoneAdvaced>(f => { F<CheckBox>(f, "chbSiren").Checked = true; Press(f, "btnOk"); });
                Call(app, zones, "btnAddRadioZone_Click");
                Answer<FrmRadioZoneSimple>(f => { Set(f, "txtZoneSMS", "Чердак"); Press(f, "btnOk"); });
                Call(app, zones, "btnAddRadioZone_Click");
                ClickCell(app, zones, "dgvRadioZones", 2, "btnRZoneDelete");
                // Three Parent hops lead from the page through its TabPage and TabControl to
                // CtrlSystemSettings.
                CtrlSystemSettings settings = (CtrlSystemSettings)zones.Parent.Parent.Parent;
                // Each radio zone has a page of its own, so two are left after the delete.
                Assert.Equal(2, Pages(settings).OfType<CtrlRadioZone>().Count());

                // Service zones: tamper off by its checkbox, battery's SMS off in its advanced form.
                bool tamper = app.Model.GetServiceZoneById(0).on_guard;
                Ui(app, () => F<CheckBox>(zones, "chbTamperOn").Checked = !tamper);
                bool sms = app.Model.GetServiceZoneById(1).sms;
                Answer<FrmServiceZoneAdvaced>(f => { F<CheckBox>(f, "chbSMS").Checked = !sms; Press(f, "btnOk"); });
                // The tamper handler is called with the battery button as sender, and the result
                // is read back on service zone 1.
                Call(app, zones, "btnTamperAdvanced_Click", F<Button>(zones, "btnBatteryAdvanced"), EventArgs.Empty);

                // Zone 2's page: two sensors by search, one renamed, the other deleted.
                CtrlRadioZone garage = Pages(settings).OfType<CtrlRadioZone>().Last();
                for (int i = 0; i < 2; i++)
                {
                    Form sensor = null;
                    Answer<FrmNewSensor>(f => sensor = f);
                    IAsyncResult adding = Start(app, garage, "btnAddRadioSensor_Click");
                    Wait(() => sensor != null);
                    Ui(app, () => Set(sensor, "txtSensorName", "Датчик " + i));
                    Search(app, sensor, "btnSearchSensor", "txtSensorCodeCRC16", "btnSensorSave");
                    app.Form.EndInvoke(adding);
                }
                // The panel reports the shown code again, then the user types another: its own
                // type is looked up.
                Form again = null;
                Answer<FrmNewSensor>(f => again = f);
                IAsyncResult searching = Start(app, garage, "btnAddRadioSensor_Click");
                Wait(() => again != null);
                Ui(app, () => Press(again, "btnSearchSensor"));
                // The search is over once the code has eight characters and the button shows
                // "Поиск" again.
                Wait(() => F<Control>(again, "txtSensorCodeCRC16").Text.Length == 8 && F<Control>(again, "btnSearchSensor").Text == "Поиск");
                // A line fed straight into the model reports the shown code again, as if the panel
                // had sent it.
                app.Model.Add("fwdc" + F<Control>(again, "txtSensorCodeCRC16").Text + "003001255");
                string type = null;
                // Typing another code makes the label show the type the model has for that code;
                // the dialog is then cancelled.
                Ui(app, () => { Set(again, "txtSensorCodeCRC16", "90000001"); type = F<Control>(again, "lblSensorType").Text; Press(again, "btnSensorCancel"); });
                app.Form.EndInvoke(searching);
                Assert.Equal("WS-801 (Датчик затопления)", type);

                SetCell(app, garage, "dgvRadioSensors", 0, "txtSensorName", "Ворота");
                ClickCell(app, garage, "dgvRadioSensors", 1, "txtSensorDelete");

                app.Write();
                app.Read();
                Assert.Equal(new[] { "Кухня", "Гараж" }, app.Model.GetActiveRadioZones().Select(z => z.sms_text));
                // A radio zone's exits sit at its Id + 4; chbSiren on the second zone reads back
                // as Exit1.
                Assert.True(app.Model.GetZoneExits((byte)(app.Model.GetActiveRadioZones()[1].Id + 4)).Exit1);
                Assert.Equal(!tamper, app.Model.GetServiceZoneById(0).on_guard);
                Assert.Equal(!sms, app.Model.GetServiceZoneById(1).sms);
                Assert.Equal(new[] { "Ворота" }, app.Model.GetActiveRadioSensors((byte)app.Model.GetActiveRadioZones()[1].Id).Select(s => s.Name));
            }
        }

        [Fact]
        public void SaveRequestCommitsPendingUserEditAndLetsWriteGoOn()
        {
            using (var app = Run(false))
            {
                Multizone_HW3.Owner owner = app.Model.GetNewOwner();
                owner.Name = "Иван";
                owner.Phone = "+380501111111";
                CtrlUsers users = Open<CtrlUsers>(app);
                ClickCell(app, users, "dgvUsers", 0, "btnOwnerEdit");
                Ui(app, () =>
                {
                    DataGridView grid = F<DataGridView>(users, "dgvUsers");
                    grid.CurrentCell = grid.Rows[0].Cells["txtOwnerName"];
                    grid.BeginEdit(true);
                    grid.EditingControl.Text = "Иоанн";
                });
                // GenerateSaveDataEvent runs while the name cell is still being edited; it must
                // commit the edit to the owner and leave writing allowed.
                Ui(app, () => typeof(MainForm).GetMethod("GenerateSaveDataEvent", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(app.Form, null));
                Assert.True(app.Form.AllowToWrite);
                Assert.Equal("Иоанн", owner.Name);
            }
        }
    }
}
