using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ComCommunicator;
using ConfiguratorV2;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs MainForm on its own UI thread as the program does, calls its menu and toolbar handlers,
    /// records its message boxes (answering Yes), types NextFile into its file dialogs and hands
    /// its own dialogs to OnDialog.
    /// </summary>
    class MainFormRunner : IDisposable
    {
        public MainForm Form;
        public List<string> Messages = new List<string>();
        public string NextFile;
        public Action<Form> OnDialog;
        Thread ui;
        // Program.Main shows a UI thread's exception and goes on; here the first one fails the test
        // at Dispose instead of leaving Mono's exception dialog open.
        Exception uiError;
        ThreadExceptionEventHandler onError;

        public MainFormRunner(string logFile = null)
        {
            var loaded = new ManualResetEvent(false);
            onError = (s, e) => uiError = uiError ?? e.Exception;
            Application.ThreadException += onError;
            ui = new Thread(() =>
            {
                // The test host swallows a thread's unhandled exception, so a form that cannot
                // start is named in the failed wait below.
                try { Form = new MainForm(logFile ?? Path.GetTempFileName()); }
                catch (Exception ex) { uiError = ex; return; }
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (s, e) => Answer();
                timer.Start();
                // Not Load: Mono raises Load while the form's window is still being made, before
                // the form notes its thread, and an Invoke then runs on the calling thread.
                Form.Shown += (s, e) => loaded.Set();
                Application.Run(Form);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(loaded.WaitOne(30000), "MainForm was not shown; " + State());
        }

        public static object Field(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return f.GetValue(o);
            }
            return null;
        }

        void Answer()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                // A form of another runner's thread is left to that thread.
                if (f == Form || f.InvokeRequired) continue;
                if (f.GetType().Name == "MessageBoxForm")
                {
                    lock (Messages) Messages.Add((string)Field(f, "msgbox_text"));
                    f.DialogResult = DialogResult.Yes;
                }
                else if (f.GetType().Name == "DialogForm")
                {
                    object dialog = Field(f, "owner");
                    // Mono opens the dialog in the folder it saved last (~/.mono/mwf_config); when that
                    // is gone, its button shows a message inside this timer's tick, which Mono does not
                    // tick again. So first, as a user would, go to the file's own folder.
                    object view = Field(dialog, "mwfFileView");
                    view.GetType().GetMethod("ChangeDirectory", new[] { typeof(object), typeof(string) }).Invoke(view, new object[] { null, Path.GetDirectoryName(NextFile) });
                    ((ComboBox)Field(dialog, "fileNameComboBox")).Text = NextFile;
                    ((Button)Field(dialog, "openSaveButton")).PerformClick();
                }
                else if (OnDialog != null) OnDialog(f);
            }
        }

        public DeviceModel Model { get { return (DeviceModel)Field(Form, "CurrentModel"); } }

        /// <summary>Runs a MainForm event handler on the UI thread, as a click does.</summary>
        public void Click(string handler, EventArgs e = null)
        {
            WaitIdle();
            Finish(Form.BeginInvoke(Handler(handler, e)), handler);
        }

        /// <summary>Waits for a call on the UI thread; one that does not return fails with the forms left open.</summary>
        void Finish(IAsyncResult call, string what)
        {
            Assert.True(call.AsyncWaitHandle.WaitOne(120000), what + " did not return; " + State());
            Form.EndInvoke(call);
        }

        string State()
        {
            lock (Messages) return "open: " + string.Join(", ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + " " + Field(f, "msgbox_text")))
                + "; messages: " + string.Join(" / ", Messages) + "; UI error: " + uiError;
        }

        /// <summary>As Click, without waiting (for a handler whose dialog stays open); the call ends with the handler.</summary>
        public IAsyncResult Post(string handler)
        {
            WaitIdle();
            return Form.BeginInvoke(Handler(handler, null));
        }

        /// <summary>
        /// Waits for the Communicator's run to end (its messages come before WorkFinished), as a
        /// user does before the next click.
        /// </summary>
        public void WaitIdle()
        {
            var sender = Field(Form.Comm, "DataSender") as Thread;
            if (sender != null) sender.Join(30000);
        }

        MethodInvoker Handler(string handler, EventArgs e)
        {
            MethodInfo m = typeof(MainForm).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic);
            return () => m.Invoke(Form, new object[] { Form, e ?? EventArgs.Empty });
        }

        /// <summary>Waits for a message box starting with text; it and the messages before it are dropped.</summary>
        public void WaitFor(string text, int seconds = 120)
        {
            for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(100))
            {
                lock (Messages)
                {
                    int found = Messages.FindIndex(m => m.StartsWith(text));
                    if (found >= 0)
                    {
                        Messages.RemoveRange(0, found + 1);
                        return;
                    }
                }
            }
            lock (Messages) Assert.True(false, "no \"" + text + "\" among: " + string.Join(" / ", Messages));
        }

        public static T Control<T>(Form f) where T : Control
        {
            return f.Controls.OfType<T>().First();
        }

        // Подключение > Настройка: the port typed into the dialog, then OK.
        public void ChoosePort(string port)
        {
            OnDialog = f =>
            {
                if (f is FrmConnectionSettings)
                {
                    Control<ComboBox>(f).Text = port;
                    f.AcceptButton.PerformClick();
                }
            };
            Click("mnuSettings_Click");
            OnDialog = null;
        }

        public void ConnectAndRead(string port)
        {
            ChoosePort(port);
            Click("mnuConnect_Click");
            Assert.True(Form.Comm.ConnectionStatus());
            Read();
        }

        public void Read()
        {
            Click("tsBtnRead_Click");
            WaitFor("Чтение завершено");
        }

        public void Write()
        {
            Click("tsBtnWrite_Click");
            WaitFor("Настройки успешно записаны");
        }

        public void Dispose()
        {
            WaitIdle();
            IAsyncResult close = Form.BeginInvoke((MethodInvoker)(() =>
            {
                Form.Close();
                // The tooltip timer belongs to this UI thread; the next MainForm makes its own. It
                // goes after Close, whose disposed controls still stop it.
                FieldInfo timer = typeof(MainForm).Assembly.GetType("ConfiguratorV2.ToolTipProvider").GetField("TipTimer", BindingFlags.Static | BindingFlags.NonPublic);
                if (timer.GetValue(null) != null) ((IDisposable)timer.GetValue(null)).Dispose();
                timer.SetValue(null, null);
            }));
            bool ended = close.AsyncWaitHandle.WaitOne(120000) && ui.Join(10000);
            Communicator.DataReceived -= (Communicator.DataReceivedEventHandler)Delegate.CreateDelegate(
                typeof(Communicator.DataReceivedEventHandler), Form, "Communicator_DataReceived");
            Application.ThreadException -= onError;
            Assert.True(ended, "MainForm's thread still runs after Close; " + State());
            Assert.Null(uiError);
        }
    }

    public class MainFormTests : IClassFixture<PanelFixture>
    {
        PanelFixture Panel;

        public MainFormTests(PanelFixture panel)
        {
            Panel = panel;
        }

        [Fact]
        public void ChosenPortConnectsAndDisconnects()
        {
            using (var app = new MainFormRunner())
            {
                app.ChoosePort(Panel.PortName);
                app.Click("mnuConnect_Click");
                Assert.True(app.Form.Comm.ConnectionStatus());
                app.Click("mnuDisconnect_Click");
                Assert.False(app.Form.Comm.ConnectionStatus());
            }
        }

        [Fact]
        public void ConnectWithoutPortOrAnswerIsRefused()
        {
            string silent = Path.Combine(Path.GetTempPath(), "silent-" + Guid.NewGuid());
            var socat = System.Diagnostics.Process.Start("socat", "pty,raw,echo=0,link=" + silent + " pty,raw,echo=0,link=" + silent + "-other");
            try
            {
                using (var app = new MainFormRunner())
                {
                    app.ChoosePort("");
                    app.Click("mnuConnect_Click");
                    app.WaitFor("Не выбран порт");

                    for (int i = 0; i < 50 && !File.Exists(silent); i++) Thread.Sleep(100);
                    app.ChoosePort(silent);
                    app.Click("mnuConnect_Click");
                    app.WaitFor("Не удалось подключиться");
                    Assert.False(app.Form.Comm.ConnectionStatus());
                }
            }
            finally
            {
                socat.Kill();
            }
        }

        [Fact]
        public void ReadFillsModel()
        {
            using (var app = new MainFormRunner())
            {
                app.ConnectAndRead(Panel.PortName);
                Assert.True(app.Model.DataReadFromDevice);
                Assert.Matches(@"^\d+\.\d+\.\d+$", app.Model.GetDevSWVersion());
            }
        }

        [Fact]
        public void WrittenSettingsReadBack()
        {
            using (var app = new MainFormRunner())
            {
                app.ConnectAndRead(Panel.PortName);
                app.Model.GetOtherSettings().AP_name = "internet.test";
                app.Write();
                app.Read();
                Assert.Equal("internet.test", app.Model.GetOtherSettings().AP_name);
            }
        }

        [Fact]
        public void RejectedLineReportsTheFailedWrite()
        {
            using (var app = new MainFormRunner())
            {
                app.ConnectAndRead(Panel.PortName);
                var finished = new ManualResetEvent(false);
                app.Form.Comm.WorkFinished += (s, e) => finished.Set();
                // The panel answers a GET line with a record, not DONE!, so Write refuses it ten times.
                app.Form.Invoke((MethodInvoker)(() => app.Form.Comm.SendData(new List<string> { "GET5" }, Communicator.WorkTypes.Write)));
                app.WaitFor("Невозможно прочитать либо записать данные");
                app.WaitFor("Часть настроек записать неудалось");
                Assert.True(finished.WaitOne(10000));
            }
        }

        [Fact]
        public void ResetRestoresStartingValues()
        {
            using (var app = new MainFormRunner())
            {
                app.ConnectAndRead(Panel.PortName);
                app.Model.GetOtherSettings().pin_code = "22222";
                app.Write();
                app.Click("mnuResetSettings_Click");
                app.WaitFor("Настройки успешно записаны");
                app.Read();
                Assert.Equal("11111", app.Model.GetOtherSettings().pin_code);
            }
        }

        [Fact]
        public void ModelFileLoadsBackTheSameSettings()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".mfl");
            using (var app = new MainFormRunner())
            {
                app.ConnectAndRead(Panel.PortName);
                app.Model.GetOtherSettings().AP_name = "saved.apn";
                List<string> saved = app.Model.GetSaveCommands();
                app.NextFile = file;
                app.Click("mnuWriteModel_Click");
                app.Model.GetOtherSettings().AP_name = "changed.apn";
                app.Click("mnuReadModel_Click");
                Assert.Equal(saved, app.Model.GetSaveCommands());

                // A file of other objects is refused before any of them is made.
                using (Stream other = File.Create(file))
                    new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(other, new NotAModel());
                app.Click("mnuReadModel_Click");
                Assert.False(NotAModel.Made);
            }
            File.Delete(file);
        }

        [Serializable]
        public class NotAModel
        {
            public static bool Made;
            [System.Runtime.Serialization.OnDeserialized]
            void Loaded(System.Runtime.Serialization.StreamingContext c) { Made = true; }
        }

        [Fact]
        public void ChangedPasswordIsWrittenAndReadBack()
        {
            using (var app = new MainFormRunner())
            {
                app.ConnectAndRead(Panel.PortName);
                app.Click("mnuFile_Click");
                Assert.True(((ToolStripMenuItem)MainFormRunner.Field(app.Form, "mnuChangePassword")).Enabled);
                app.OnDialog = f =>
                {
                    if (f is FrmChangePassword)
                    {
                        MainFormRunner.Control<MaskedTextBox>(f).Text = "54321";
                        f.AcceptButton.PerformClick();
                    }
                };
                app.Click("mnuChangePassword_Click");
                app.Write();
                app.Read();
                Assert.Equal("54321", app.Model.GetOtherSettings().pin_code);
            }
        }

        [Fact]
        public void AboutShowsBothVersions()
        {
            using (var app = new MainFormRunner())
            {
                app.ConnectAndRead(Panel.PortName);
                string text = null;
                app.OnDialog = f =>
                {
                    if (f is FrmAbout)
                    {
                        text = string.Join("\n", f.Controls.OfType<Label>().Select(l => l.Text));
                        f.Close();
                    }
                };
                app.Click("mnuSWVersion_Click");
                Version v = typeof(MainForm).Assembly.GetName().Version;
                Assert.Contains("Версия программы: " + v.Major + "." + v.Minor + "." + v.Build, text);
                Assert.Contains("Версия ПО устройства: " + app.Model.GetDevSWVersion(), text);
            }
        }

        [Fact]
        public void LogIsCopiedWhileOpen()
        {
            string log = Path.GetTempFileName();
            string copy = log + ".txt";
            var writer = (StreamWriter)Activator.CreateInstance(typeof(MainForm).Assembly.GetType("ConfiguratorV2.LogWriter"), log, true);
            writer.AutoFlush = true;
            writer.WriteLine("line before the copy");
            using (var app = new MainFormRunner(log))
            {
                app.NextFile = copy;
                app.Click("MainForm_KeyDown", new KeyEventArgs(Keys.M | Keys.Control | Keys.Shift));
                Assert.Contains("line before the copy", File.ReadAllText(copy));
            }
            writer.Close();
            File.Delete(log);
            File.Delete(copy);
        }
    }

    /// <summary>Файл > Обновление ПО; a stand-in of its own, since a stopped write leaves it in firmware mode.</summary>
    public class SWUpdateTests : IClassFixture<PanelFixture>
    {
        PanelFixture Panel;

        public SWUpdateTests(PanelFixture panel)
        {
            Panel = panel;
        }

        static string Image(int count)
        {
            byte[] program = new byte[count];
            new Random(count).NextBytes(program);
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, BitConverter.GetBytes(count).Concat(program).Concat(BitConverter.GetBytes(5)).Concat(program.Take(5)).ToArray());
            return file;
        }

        [Fact]
        public void ImageIsWrittenAndStopIsReported()
        {
            string small = Image(1000), large = Image(200 * 256);
            using (var app = new MainFormRunner())
            {
                app.ChoosePort(Panel.PortName);
                Form sw = null;
                app.OnDialog = f => sw = f as FrmSWUpdate ?? sw;
                IAsyncResult shown = app.Post("mnuSWUpdate_Click");
                for (int i = 0; i < 100 && sw == null; i++) Thread.Sleep(100);
                Func<string, Button> button = text => sw.Controls.OfType<Button>().First(b => b.Text == text);
                Action<string> write = file => app.Form.Invoke((MethodInvoker)(() =>
                {
                    MainFormRunner.Control<TextBox>(sw).Text = file;
                    button("Записать").PerformClick();
                }));

                write(small);
                app.WaitFor("Запись ПО завершена");
                for (int i = 0; i < 50 && !File.Exists(Panel.FlashFile); i++) Thread.Sleep(100);
                Assert.Equal(File.ReadAllBytes(small), Panel.ReadFlash());

                write(large);
                ProgressBar progress = MainFormRunner.Control<ProgressBar>(sw);
                for (int i = 0; i < 100 && (int)app.Form.Invoke((Func<int>)(() => progress.Value)) == 0; i++) Thread.Sleep(100);
                app.Form.Invoke((MethodInvoker)(() => button("Остановить").PerformClick()));
                app.WaitFor("Запись ПО остановлена");
                app.Form.Invoke((MethodInvoker)(() => sw.Close()));
                // Mono runs queued calls inside the dialog's loop; MainForm closed there would not end
                // its own loop, so it closes after the dialog's ShowDialog returned, as a user's can.
                Assert.True(shown.AsyncWaitHandle.WaitOne(30000));
            }
            File.Delete(small);
            File.Delete(large);
        }
    }
}
