/*
 * Main window of a serial-port device configurator: it owns one Communicator and one DeviceModel
 * and hosts a settings or state panel for that model in panelMainForm. The user connects, reads
 * (the model is cleared, then filled line by line from DataReceived) and writes (open panels first
 * push their edits through SaveDataRequested, then the model's save commands are sent).
 * Communicator events can arrive off the UI thread, so every state change they trigger goes
 * through an Invoke or BeginInvoke wrapper. During a read or write the whole form is disabled, and
 * it is enabled again only if the link is still up when the work ends. The model can also be saved
 * to and loaded from binary .mfl files, with loading limited to known types.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

using ComCommunicator;

namespace ConfiguratorV2
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Relative folder; the tooltip file path is later joined to the application's base
        /// directory, not the working directory.
        /// </summary>
        private const string PathToResource = "Resources";
        private const string PathToToolTip = PathToResource + @"\WGC_103_ToolTips.xml";

        /// <summary>
        /// Set once by the constructor; MainForm_KeyDown copies this file when the user saves the
        /// log.
        /// </summary>
        private string PathToLogFile = "";
        /// <summary>
        /// Null until MainForm_Load creates it, so handlers that use it assume the form has loaded.
        /// It is replaced when a model file is opened.
        /// </summary>
        private DeviceModel CurrentModel = null;
        /// <summary>
        /// Framed with the multizone encoder's line ending and checksum separator; MainForm_Load
        /// sets its allowed answers before any work runs.
        /// </summary>
        public Communicator Comm = new Communicator(Encoders.Multizone_HW3.NewLine, Encoders.Multizone_HW3.CheckSumSeparator, true);
        private string PortName = "";
        private Handshake HandShk = Handshake.None;
        private Panel GrayOutPanel = null;

        /// <summary>
        /// Public so SaveDataRequested subscribers can set it. GenerateSaveDataEvent resets it to
        /// false before raising the event.
        /// </summary>
        public bool AllowToWrite = false;

        /// <summary>
        /// The log path is kept only for the Ctrl+Shift+M copy. All other setup waits for
        /// MainForm_Load.
        /// </summary>
        public MainForm(string pathToLogFile)
        {
            PathToLogFile = pathToLogFile;

            InitializeComponent();
        }

        /// <summary>
        /// Raises the save event first, so the panel about to be disposed can move its edits into
        /// CurrentModel. Pass true when the caller is not a mode button, so neither button stays
        /// checked over an empty panel.
        /// </summary>
        private void ClearMainPanelControls(bool uncheckButtons)
        {
            GenerateSaveDataEvent();

            for (int i = 0; i < panelMainForm.Controls.Count; i++)
            {
                panelMainForm.Controls[i].Dispose();
            }
            panelMainForm.Controls.Clear();
            if (uncheckButtons)
            {
                tsBtnSystemState.Checked = false;
                tsBtnSystemSettings.Checked = false;
            }
        }

        /// <summary>
        /// CheckOnClick has already toggled Checked before Click fires. A second click on a checked
        /// button unchecks it and leaves the panel empty.
        /// </summary>
        private void tsBtnSystemSettings_Click(object sender, EventArgs e)
        {
            ClearMainPanelControls(false);
            
            tsBtnSystemState.Checked = false;

            if (tsBtnSystemSettings.Checked)
            {
                // The settings control gets the form itself, unlike the state control.
                CtrlSystemSettings ctr = new CtrlSystemSettings(CurrentModel, Comm, this);
                ctr.Dock = DockStyle.Fill;
                panelMainForm.Controls.Add(ctr);
            }
        }

        /// <summary>
        /// Mirrors the settings button: it unchecks the other mode button and shows the state
        /// control only when this button is now checked.
        /// </summary>
        private void tsBtnSystemState_Click(object sender, EventArgs e)
        {
            ClearMainPanelControls(false);

            tsBtnSystemSettings.Checked = false;

            if (tsBtnSystemState.Checked)
            {
                CtrlSystemState ctr = new CtrlSystemState(CurrentModel, Comm);
                ctr.Dock = DockStyle.Fill;
                panelMainForm.Controls.Add(ctr);
            }
        }

        private void mnuSWUpdate_Click(object sender, EventArgs e)
        {
            // Uses the port and handshake last loaded in MainForm_Load or mnuConnect_Click, or
            // chosen in mnuSettings_Click.
            FrmSWUpdate frm = new FrmSWUpdate(PortName, HandShk);
            frm.ShowDialog();
        }

        /// <summary>
        /// Raised with null sender and args by GenerateSaveDataEvent. Each hosted panel can
        /// subscribe to flush its edits and to grant or refuse a write.
        /// </summary>
        public event EventHandler SaveDataRequested;

        private void MainForm_Load(object sender, EventArgs e)
        {
            // The model holds a reference to this form; mnuReadModel_Click re-attaches loaded
            // models the same way.
            CurrentModel = new DeviceModel(this);

            Comm.ConnectionEstablished += new EventHandler(com_ConnectionEstablished);
            Comm.ConnectionLost += new EventHandler(com_ConnectionLost);
            // Subscribed through the type, not the Comm instance, so this handler receives data
            // from any Communicator.
            Communicator.DataReceived += new Communicator.DataReceivedEventHandler(Communicator_DataReceived);
            Comm.WorkFinished += new Communicator.WorkFinishedEventHandler(com_WorkFinished);
            Comm.WorkStarted += new Communicator.WorkStartedEventHandler(com_WorkStarted);
            Comm.DataReceivedToLog += new Communicator.DataReceivedEventHandler(com_DataReceivedToLog);
            Comm.AnswerReceived += new EventHandler(com_AnswerReceived);
            Comm.ErrorInCommunication += new EventHandler(Comm_ErrorInCommunication);
            Comm.ShowMessageForUser += new Communicator.UserMessageEventHandler(Comm_ShowMessageForUser);

            PortName = ConfiguratorV2.Properties.Settings.Default.LastPortUsed;
            HandShk = Handshake.None;
            Version version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            // Major.Minor.Build only, e.g. 2.1.37 for assembly version 2.1.37.0.
            string ver = version.Major.ToString() + "." + version.Minor.ToString() + "." + version.Build.ToString();
            this.Text = "Ajax WGC-103: Конфигуратор. Версия: " + ver;
            // Also sets the icon to the disconnected image and refreshes the connection menu
            // items.
            SetConnectDisconnectText("Подключиться");

            Comm.SetAllowedAnswers(Encoders.Multizone_HW3.GetAllowedAnswers());
            Comm.SetCheckConnectionBeforeWork(true);

            //-------------- tool tip provider initialization----------
            string pathToToolTip = AppDomain.CurrentDomain.BaseDirectory + PathToToolTip;
            // args[0] is the executable path, so a first real argument of exactly "t" starts the
            // tooltip provider in Create mode instead of Read.
            ProviderMode mode = ProviderMode.Read;
            string[] args = Environment.GetCommandLineArgs(); // nead to switch to tool tip editor mode
            if (args.Length > 1)
            {
                if (args[1] == "t")
                {
                    mode = ProviderMode.Create;
                }
            }
            ToolTipProvider.InitializeProvider(pathToToolTip, mode);

            // show toll tip for each control
            ToolTipProvider.SubscribeToEvents(this.Controls);
        }

        #region Communication events

        // connection error
        void Comm_ErrorInCommunication(object sender, EventArgs e)
        {
            // Shown for any read or write failure that Communicator reports.
            Message.Show(this, "Невозможно прочитать либо записать данные");
        }

        void Comm_ShowMessageForUser(object sender, Communicator.StringEventArgs e)
        {
            Message.Show(this, e.Text);
        }
        #endregion

        private delegate void EmptyDelegate();

        /// <summary>
        /// Called once per answer. It uses a blocking Invoke, so the counting is done before the
        /// communication thread goes on.
        /// </summary>
        private void AddProgress()
        {
            if (InvokeRequired)
            {
                Invoke(new EmptyDelegate(AddProgress));
            }
            else
            {
                // The bar's maximum is the command count set at WorkStarted, so one answer per
                // command fills the bar exactly.
                tsPrgbProgress.Value += 1;
            }
        }

        /// <summary>
        /// Progress counts answers only, not raw lines passed to the model.
        /// </summary>
        private void com_AnswerReceived(object sender, EventArgs e)
        {
            AddProgress();
        }

        private void com_DataReceivedToLog(object sender, Communicator.DataReceivedEventArgs e)
        {
        }

        #region Controls thread safe access

        private delegate void Uint16Delegate(UInt16 value);

        /// <summary>
        /// Invoke, not BeginInvoke: the value and maximum are reset before any answer of the new
        /// work can step the bar.
        /// </summary>
        private void SetProgressBarMaxValue(UInt16 newValue)
        {
            if (InvokeRequired)
            {
                Invoke(new Uint16Delegate(SetProgressBarMaxValue), newValue);
            }
            else
            {
                tsPrgbProgress.Value = 0;
                tsPrgbProgress.Maximum = newValue;
            }
        }

        private delegate void BoolDelegate(bool value);

        // Прочитать - Записать
        private void ChangeReadWriteButtonsState(bool newState)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new BoolDelegate(ChangeReadWriteButtonsState), newState);
            }
            else
            {
                if (newState == true && Comm.ConnectionStatus())
                {
                    tsBtnRead.Enabled = true;
                    tsBtnWrite.Enabled = true;
                    mnuResetSettings.Enabled = true;
                }
                else
                {
                    tsBtnRead.Enabled = false;
                    tsBtnWrite.Enabled = false;
                    mnuResetSettings.Enabled = false;
                }
            }
        }

        // подключиться - отключиться
        private void ChangeConnectButtonsState(bool newState)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new BoolDelegate(ChangeConnectButtonsState), newState);
            }
            else
            {
                if (newState == true)
                {
                    tsbtnConnectDisconnect.Enabled = true;
                }
                else
                {
                    tsbtnConnectDisconnect.Enabled = false;
                }
            }
        }

        // настройка - состояние
        private void ChangeModeButtonsState(bool newState)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new BoolDelegate(ChangeModeButtonsState), newState);
            }
            else
            {
                if (newState == true)
                {
                    tsBtnSystemSettings.Enabled = true;
                    tsBtnSystemState.Enabled = true;
                    panelMainForm.Enabled = true;
                    ShowGrayedOutPanel(true);
                }
                else
                {
                    tsBtnSystemSettings.Enabled = false;
                    tsBtnSystemState.Enabled = false;
                    ShowGrayedOutPanel(false);
                    panelMainForm.Enabled = false;
                }
            }
        }
        #endregion

        #region gayout panel
        /// <summary>
        /// Depth-first: children are repainted before their parent, and the control passed in is
        /// not repainted itself.
        /// </summary>
        private void RefreshContorl(Control ctrl)
        {
            foreach (Control c in ctrl.Controls)
            {
                RefreshContorl(c);
                c.Refresh();
            }
        }

        /// <summary>
        /// Before disabling, every control is repainted at once. panelMain's Enabled flag then
        /// decides whether the whole form takes input.
        /// </summary>
        private void ShowGrayedOutPanel(bool state)
        {
            if (state == false)
            {
                panelMainForm.Refresh();
                RefreshContorl(this);
            }

            panelMain.Enabled = state;
        }

        /// <summary>
        /// Every output channel R, G and B becomes the mean of the input R, G and B. Alpha keeps
        /// the identity value from the ColorMatrix constructor. For example, a pixel (90, 150, 30)
        /// becomes (90, 90, 90), because (90+150+30)/3 = 90. The bitmap is drawn onto itself, so it
        /// is changed in place.
        /// </summary>
        public static void ApplyGrayscale(ref Bitmap image)
        {
            //create the grayscale ColorMatrix
            ColorMatrix colorMatrix = new ColorMatrix();
            colorMatrix[0, 0] = 1.0f / 3.0f;
            colorMatrix[0, 1] = 1.0f / 3.0f;
            colorMatrix[0, 2] = 1.0f / 3.0f;
            colorMatrix[1, 0] = 1.0f / 3.0f;
            colorMatrix[1, 1] = 1.0f / 3.0f;
            colorMatrix[1, 2] = 1.0f / 3.0f;
            colorMatrix[2, 0] = 1.0f / 3.0f;
            colorMatrix[2, 1] = 1.0f / 3.0f;
            colorMatrix[2, 2] = 1.0f / 3.0f;
            //create some image attributes
            ImageAttributes attributes = new ImageAttributes();
            //set the color matrix attribute
            attributes.SetColorMatrix(colorMatrix);
            //draw the original image on the new image
            //using the grayscale color matrix
            Graphics g = null;
            try
            {
                g = Graphics.FromImage(image);
                // Source and destination are the same full rectangle, so every pixel is redrawn
                // through the matrix.
                g.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height),
                0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);

            }
            finally
            {
                if (g != null)
                {
                    g.Dispose();
                }
                attributes.Dispose();
            }
            //dispose the Graphics object

        }
        #endregion

        /// <summary>
        /// Order matters: the decode-error list and the progress bar are reset before any answer of
        /// this work is processed. Then every control that could start new work or change the
        /// connection is disabled.
        /// </summary>
        private void com_WorkStarted(object sender, Communicator.WorkEventArgs e)
        {
            UpdateButtonsState(true);
            CurrentModel.NotDecodedStrings.Clear();            
            SetProgressBarMaxValue(e.NumberOfCommands);
            ChangeReadWriteButtonsState(false);
            ChangeConnectButtonsState(false);
            ChangeModeButtonsState(false);
        }

        /// <summary>
        /// While work runs, all four connection menu items are off. When idle and connected, only
        /// Disconnect is on. When idle and not connected, Connect, Settings and the software update
        /// are on.
        /// </summary>
        private void UpdateButtonsState(bool workOngoing)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new BoolDelegate(UpdateButtonsState), workOngoing);
            }
            else
            {
                if (workOngoing == true)
                {
                    mnuConnect.Enabled = false;
                    mnuDisconnect.Enabled = false;
                    mnuSWUpdate.Enabled = false;
                    mnuSettings.Enabled = false;
                }
                else
                {
                    if (Comm.ConnectionStatus() == true)
                    {
                        mnuConnect.Enabled = false;
                        mnuDisconnect.Enabled = true;
                        mnuSWUpdate.Enabled = false;
                        mnuSettings.Enabled = false;
                    }
                    else
                    {
                        mnuConnect.Enabled = true;
                        mnuDisconnect.Enabled = false;
                        mnuSWUpdate.Enabled = true;
                        mnuSettings.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// The toolbar and panels come back only if the link survived the work. After a read, the
        /// model's NotDecodedStrings (emptied at WorkStarted) decide between listing the bad lines
        /// and a plain completion message.
        /// </summary>
        private void com_WorkFinished(object sender, Communicator.WorkEventArgs e)
        {
            UpdateButtonsState(false);

            if (Comm.ConnectionStatus() == true)
            {
                ChangeReadWriteButtonsState(true);
                ChangeConnectButtonsState(true);
                ChangeModeButtonsState(true);
            }

            if (e.type == Communicator.WorkTypes.Read)
            {
                if (CurrentModel.NotDecodedStrings.Count > 0)
                {
                    string str = "Часть данных была принята неправильно.\r\n";
                    foreach (string s in CurrentModel.NotDecodedStrings)
                    {
                        str += s + "\r\n";
                    }
                    Message.Show(this, str);
                }
                else
                {
                    Message.Show(this, "Чтение завершено");
                }
            }
        }
        
        /// <summary>
        /// Every received line goes to the model. The model decides how to decode it and records
        /// lines it cannot decode.
        /// </summary>
        private void Communicator_DataReceived(object sender, Communicator.DataReceivedEventArgs e)
        {
            CurrentModel.Add(e.MessageText);
        }

        private void com_ConnectionLost(object sender, EventArgs e)
        {
            ChangeReadWriteButtonsState(false);
            SetConnectDisconnectText("Подключиться");
        }

        /// <summary>
        /// The icon is picked by exact match on the connect caption; any other text shows the
        /// connected image. It ends by re-syncing the connection menu items.
        /// </summary>
        private void SetConnectDisconnectText(string text)
        {
            tsbtnConnectDisconnect.Text = text;
            if (text == "Подключиться")
            {
                tsbtnConnectDisconnect.Image = imglFrmMain.Images["connect_no.png"];
            }
            else
            {
                tsbtnConnectDisconnect.Image = imglFrmMain.Images["connect_established.png"];
            }
            UpdateButtonsState(false);
        }

        private void com_ConnectionEstablished(object sender, EventArgs e)
        {
            ChangeReadWriteButtonsState(true);
            SetConnectDisconnectText("Отключиться");
        }

        /// <summary>
        /// The save event runs before serializing, so edits still in an open panel are written to
        /// the file. An existing file is overwritten.
        /// </summary>
        private void mnuWriteModel_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "ModelFile|*.mfl";
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                GenerateSaveDataEvent();               
   
                Stream str = File.Open(sfd.FileName, FileMode.Create);
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();               
                bf.Serialize(str, CurrentModel);                
                str.Close();
            }
        }

        private void mnuReadModel_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "ModelFile|*.mfl";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                // Open panels flush into the old model and are removed, so none stays bound to the
                // model being replaced.
                ClearMainPanelControls(true);
                FileStream fs = null;
                try
                {
                     fs = new FileStream(ofd.FileName, FileMode.Open);
                     System.Runtime.Serialization.Formatters.Binary.BinaryFormatter br =
            new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                     // The binder is set before Deserialize, so each type named in the file is
                     // checked before it is created.
                     br.Binder = new ModelFileBinder();
                     // If Deserialize throws, the assignment never happens and the earlier model
                     // stays current.
                     CurrentModel = (DeviceModel)br.Deserialize(fs);
                     // Re-links the loaded model to this form, as the DeviceModel(this)
                     // constructor does for a new model.
                     CurrentModel.SetOwningForm(this);
                }
                catch (Exception ex)
                {
                    Message.Show(this, ex.Message + Environment.NewLine + ex.StackTrace);
                }
                finally
                {
                    if (fs != null) fs.Close();
                }
            }
        }

        /// <summary>
        /// A model file gives only the types a saved DeviceModel holds: the model, the encoder's
        /// records and enums, the Dictionary, KeyValuePair, comparer and List around them, and
        /// primitives. Any other type stops the load before it is made.
        /// </summary>
        private class ModelFileBinder : System.Runtime.Serialization.SerializationBinder
        {
            /// <summary>
            /// Type.GetType resolves the assembly-qualified name. A name that does not resolve
            /// gives null, which is refused the same way as a type that is not allowed.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || !Allowed(type))
                {
                    throw new System.Runtime.Serialization.SerializationException("Недопустимый тип в файле модели: " + typeName);
                }
                return type;
            }

            /// <summary>
            /// Generic types pass only if their definition is on the list and every type argument
            /// also passes. For example, Dictionary&lt;string, List&lt;int&gt;&gt; is checked as
            /// string, then List&lt;int&gt;, then int.
            /// </summary>
            private static bool Allowed(Type type)
            {
                if (type.IsGenericType)
                {
                    Type def = type.GetGenericTypeDefinition();
                    // The last comparison takes the concrete comparer type the runtime uses as the
                    // default for int. This lets a serialized Dictionary's comparer through for
                    // allowed key types.
                    if (def != typeof(System.Collections.Generic.Dictionary<,>) && def != typeof(System.Collections.Generic.KeyValuePair<,>) &&
                        def != typeof(System.Collections.Generic.List<>) && def != System.Collections.Generic.EqualityComparer<int>.Default.GetType().GetGenericTypeDefinition())
                    {
                        return false;
                    }
                    foreach (Type arg in type.GetGenericArguments())
                    {
                        if (!Allowed(arg)) return false;
                    }
                    return true;
                }
                // Walks out through DeclaringType, so a type nested at any depth inside
                // Encoders.Multizone_HW3 is accepted, including its enums.
                for (Type outer = type; outer != null; outer = outer.DeclaringType)
                {
                    if (outer == typeof(Encoders.Multizone_HW3)) return true;
                }
                return type == typeof(DeviceModel) || type.IsPrimitive || type == typeof(string);
            }
        }

        private void mnuChangePassword_Click(object sender, EventArgs e)
        {
            FrmChangePassword frm = new FrmChangePassword(CurrentModel);
            frm.ShowDialog();
        }

        /// <summary>
        /// The port is always re-read from saved settings here, not taken from the PortName field.
        /// An open link is closed first, so Connect always starts fresh.
        /// </summary>
        private void mnuConnect_Click(object sender, EventArgs e)
        {
            try
            {
                // получаем выбранный порт
                PortName = ConfiguratorV2.Properties.Settings.Default.LastPortUsed;
                HandShk = Handshake.None;

                //try to disconnect just in case
                if (Comm.ConnectionStatus() == true)
                {
                    Comm.Disconnect();
                }

                // An empty port name means no port was ever chosen; the user is pointed to the
                // connection settings dialog instead.
                if (PortName.Length > 0)
                {
                    Comm.Connect(PortName, HandShk);                    
                }
                else
                {
                    if (PortName.Length == 0)
                    {
                        Message.Show(this, "Не выбран порт \r\n Настройка порта производится через меню \"Подключение-Настройка\"");
                    }                
                }
            }
            catch (Exception err)
            {
                Message.Show(this, err.Message);
            }            
        }

        /// <summary>
        /// Only updates the field used by the software update dialog; connecting reads the saved
        /// setting.
        /// </summary>
        private void mnuSettings_Click(object sender, EventArgs e)
        {
            FrmConnectionSettings frm = new FrmConnectionSettings();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                PortName = frm.PortName;
            }
        }

        /// <summary>
        /// The reset request is sent only while the link is up; Disconnect is called either way.
        /// Form closing uses this too.
        /// </summary>
        private void DisconnectFromDevice()
        {
            if (Comm.ConnectionStatus())
            {
                Comm.SendDirectCommand(Encoders.Multizone_HW3.ResetRequestCommand);
            }
            Comm.Disconnect();
        }

        private void mnuDisconnect_Click(object sender, EventArgs e)
        {
            if (Comm.ConnectionStatus() == true)
            {
                DisconnectFromDevice();
            }
        }

        /// <summary>
        /// Panels are dropped first, so none shows stale values while the model is cleared. Nothing
        /// is sent if the connection check fails.
        /// </summary>
        private void tsBtnRead_Click(object sender, EventArgs e)
        {
            ClearMainPanelControls(true);

            if (Comm.CheckConnection())
            {
                CurrentModel.Clear();
                // Answers come back through Communicator_DataReceived into the model, and each one
                // steps the progress bar.
                Comm.SendData(CurrentModel.GetReadCommands(), Communicator.WorkTypes.Read);
            }
        }

        /// <summary>
        /// With no subscribers, writing is allowed at once. With subscribers, AllowToWrite stays
        /// false unless one of them sets it during the call.
        /// </summary>
        private void GenerateSaveDataEvent()
        {
            AllowToWrite = false;
            if (SaveDataRequested != null)
            {
                SaveDataRequested(null, null);               
            }
            else
            {
                AllowToWrite = true;
            }
        }

        private void tsBtnWrite_Click(object sender, EventArgs e)
        {
            GenerateSaveDataEvent();
            // One refusing panel is enough to block the whole write.
            if (AllowToWrite)
            {
                Comm.SendData(CurrentModel.GetSaveCommands(), Communicator.WorkTypes.Write);
            }
        }

        private void mnuSWVersion_Click(object sender, EventArgs e)
        {
            FrmAbout frm = new FrmAbout(CurrentModel);
            frm.ShowDialog();
        }

        private void mnuHelpInfo_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "PDF file|*.pdf";
            if (ofd.ShowDialog() == DialogResult.OK)
            {              
                System.Diagnostics.Process.Start(ofd.FileName);
            }    
        }

        /// <summary>
        /// A single toggle: disconnect when the link is up, otherwise run the same path as the
        /// Connect menu item.
        /// </summary>
        private void tsbtnConnectDisconnect_Click(object sender, EventArgs e)
        {
            if (Comm.ConnectionStatus())
            {
                DisconnectFromDevice();
            }
            else
            {
                mnuConnect_Click(sender, e);
            }
        }

        /// <summary>
        /// Checked each time the File menu is clicked. Changing the password needs both a model
        /// filled from the device and a live link.
        /// </summary>
        private void mnuFile_Click(object sender, EventArgs e)
        {
            mnuChangePassword.Enabled = false;
            if ((CurrentModel.DataReadFromDevice == true)&&(Comm.ConnectionStatus()== true))
            {
                mnuChangePassword.Enabled = true;
            }
        }

        /// <summary>
        /// The form gets keys before its child controls because KeyPreview is set, so Ctrl+Shift+M
        /// works whichever control has focus.
        /// </summary>
        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            bool shiftCtrlM = (e.KeyCode == Keys.M) &&
                              (e.Modifiers & Keys.Shift) != 0 &&
                              (e.Modifiers & Keys.Control) != 0;

            if (shiftCtrlM)
            {
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Filter = "txt|*.txt";
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // File.Copy without overwrite throws if the target exists, so the chosen
                        // file is deleted first.
                        if (File.Exists(sfd.FileName))
                            File.Delete(sfd.FileName);

                        File.Copy(PathToLogFile, sfd.FileName);
                    }
                    catch (System.Exception ex)
                    {
                        Console.WriteLine("Exception during log saving");
                        Console.WriteLine(ex.Message);
                        Console.WriteLine(ex.StackTrace);
                        Message.Show(this, "Не удалось сохранить лог" + Environment.NewLine + ex.Message);
                    }
                }
            }
        }

        private void mnuResetSettings_Click(object sender, EventArgs e)
        {
            // No is the default button, so pressing Enter does not clear the device.
            if (MessageBox.Show("Очистить настройки в устройстве?", "WGC-103 Configurator", 
                                                   MessageBoxButtons.YesNo, 
                                                   MessageBoxIcon.Exclamation, 
                                                   MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                if (Comm.CheckConnection())
                {
                    ClearMainPanelControls(true);
                    // Sent as Write work, so the form locks and unlocks exactly as in a normal
                    // write.
                    Comm.SendData(CurrentModel.GetResetCommand(), Communicator.WorkTypes.Write);
                }
            }
        }
        /// <summary>
        /// Runs on every close, whether or not a link is open. DisconnectFromDevice only sends the
        /// reset request when connected.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            DisconnectFromDevice();
        }
    }
}
