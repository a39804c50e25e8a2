/*
 * Shows one of three tabs for entering a fob code, an iButton id or a keypad code, and hands the
 * outcome back through the public Result fields and DialogResult. The constructor picks the entry
 * to work on from CalledFrom and DevType. Load then subscribes to the model's events, fills the
 * owner lists and, for GridOnOffDevices and UserProperties, calls ShowEditForm to load the entry
 * into the controls. The search buttons send commands through Comm, and found codes and countdown
 * ticks come back as model events that are moved to the UI thread before any control changes. Each
 * save handler checks the input, fills a Result object, sets DialogResult to OK on success and
 * closes. Closing sends a disable command, and Dispose removes the handlers Load added.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Encoders;
using ComCommunicator;

namespace ConfiguratorV2
{
    /// <summary>
    /// Dialog that adds or edits one key fob, iButton or keypad code for a user. It works on a
    /// DeviceModel and sends radio search and disable commands through a Communicator. The results
    /// are left in ResultBrelok, ResultButton and ResultKeyboard for the caller to read.
    /// </summary>
    public class FrmNewOnOffDevice : Form
    {
        /// <summary>
        /// Supplies the owner list, the stored entries and the code checks, and raises the events
        /// this form listens to. Dispose dereferences it without a null check, so it must be
        /// non-null for the whole life of the form.
        /// </summary>
        private DeviceModel CurrentModel = null;
        /// <summary>
        /// In grid mode this is an owner id for fobs and iButtons, but a keypad slot id for
        /// keypads, because the constructor passes it to GetKeyboardCodeById. It also numbers the
        /// default fob name and stands in for the owner when an owner combo has no selection.
        /// </summary>
        private byte EditDevOwnerId = 0;
        /// <summary>
        /// Used for the fob and keypad search commands and for the disable command sent while the
        /// form closes.
        /// </summary>
        private Communicator Comm = null;
        /// <summary>
        /// Decides where the entry comes from in the constructor and whether Load calls
        /// ShowEditForm. It also decides whether an owner must be chosen before saving, and whether
        /// the save handlers copy the result back onto the model's entry.
        /// </summary>
        private OnOffDeviceCalledFrom CalledFrom = OnOffDeviceCalledFrom.BtnNewOnOffDevice;
        /// <summary>
        /// Selects which Result field the constructor fills and which single tab ShowEditForm
        /// leaves. All takes the same free-slot keypad path as Keyboard in the constructor.
        /// </summary>
        private EditDeviceType DevType = EditDeviceType.All;
        /// <summary>
        /// Only ever set to true, by txtBrelokCode_TextChanged. Programmatic changes such as
        /// ShowEditForm filling the code or a radio search also set it.
        /// </summary>
        public bool BrelockAdded = false;
        /// <summary>
        /// In grid mode this starts as the entry GetOwnerBrelok returned. btnSave_Click replaces it
        /// with a new object, so after OK the caller reads the saved values here. After Cancel it
        /// can still hold the starting entry.
        /// </summary>
        public Multizone_HW3.BrelokCode ResultBrelok = null;
        /// <summary>
        /// Replaced by a freshly built IButton in btnSaveIButton_Click, so before a successful save
        /// it holds only what the constructor put there, or null.
        /// </summary>
        public Multizone_HW3.IButton ResultButton = null;
        /// <summary>
        /// Holds the keypad entry for the slot being edited. btnSaveKeyboard_Click edits this
        /// object in place rather than building a new one, and it stays null when the constructor
        /// found no free slot.
        /// </summary>
        public Multizone_HW3.KeyboardCode ResultKeyboard = null;

        #region class OwnerForList

        //вспомогательный класс
        private class OwnerForList
        {
            /// <summary>
            /// Shown as the combo text through ToString. Load fills it with Convert.ToString of the
            /// OwnerName column.
            /// </summary>
            public string OwnerName;
            /// <summary>
            /// Filled with Convert.ToByte of the OwnerId column. A value above 255 throws
            /// OverflowException inside Load.
            /// </summary>
            public byte OwnerId;
            /// <summary>
            /// The combo boxes show an item by its ToString, so this makes the owner name the
            /// visible text.
            /// </summary>
            public override string ToString()
            {
                return OwnerName;
            }
        }
        #endregion

        #region class FrmNewOnOffDevice (методы)
        //конструктор формы

        public FrmNewOnOffDevice(DeviceModel currentModel, OnOffDeviceCalledFrom calledFrom, EditDeviceType devType, byte devOwnerlId, Communicator comm, Multizone_HW3.BrelokCode brelokFromUser, Multizone_HW3.IButton buttonFromUser)
        {
            // Must run first, because the rest of the constructor writes to
            // txtKeyboardAlarmButtonName, btnSaveKeyboard and the other controls it creates.
            InitializeComponent();
            CurrentModel = currentModel;
            DevType = devType;
            EditDevOwnerId = devOwnerlId;
            Comm = comm;
            CalledFrom = calledFrom;
            // Editing from the grid reads the current entry from the model by owner or slot id.
            // Every other caller passes the fob or button in, or gets a free keypad slot.
            if (CalledFrom == OnOffDeviceCalledFrom.GridOnOffDevices)
            {
                // Each DevType check below is independent, and at most one of them matches a given
                // value. With All in grid mode none of them fire, and every Result field stays
                // null.
                if (DevType == EditDeviceType.Brelok)
                    ResultBrelok = CurrentModel.GetOwnerBrelok(EditDevOwnerId);
                if (DevType == EditDeviceType.Button)
                    ResultButton = CurrentModel.GetOwnerIButton(EditDevOwnerId);
                if (DevType == EditDeviceType.Keyboard)
                    ResultKeyboard = CurrentModel.GetKeyboardCodeById(EditDevOwnerId);
            }
            else
            {
                // The passed objects are used as they are. In UserProperties mode ShowEditForm
                // reads their fields during Load, so the one that matches DevType has to be
                // non-null.
                if (DevType == EditDeviceType.Button)
                    ResultButton = buttonFromUser;
                if (DevType == EditDeviceType.Brelok)
                    ResultBrelok = brelokFromUser;
                // Reserving a slot here, before Load, gives btnSaveKeyboard_Click an entry to
                // fill. In UserProperties mode ShowEditForm later overwrites the default name set
                // below with the slot's stored name.
                if (DevType == EditDeviceType.All || DevType == EditDeviceType.Keyboard)
                {
                    //проверяем, есть ли свободные клавиатуры
                    Byte freePos = CurrentModel.GetFreeKeyboardPosition();
                    // A position of 255 means the keypad table has no free slot. Any lower value
                    // is a zero-based slot, so freePos 0 gives the default name "Трев.кн 1".
                    if (freePos < 255)
                    {
                        // The save handler later replaces this slot's code, name and button
                        // settings. Nothing is written until the user saves.
                        ResultKeyboard = CurrentModel.GetKeyboardCodeById(freePos);
                        txtKeyboardAlarmButtonName.Text = "Трев.кн " + (freePos + 1).ToString();
                        // Byte 154 is the default voice value all through this form. It is used
                        // for a new fob in Load and ShowEditForm, and as the first value
                        // btnSaveKeyboard_Click assigns.
                        cmbKeyboardAlarmButtonVoiceMessage.SelectedItem = Multizone_HW3.GetVoiceMsgFromByte(154);
                    }
                    else //если их нет, то блокируем кнопки сохранить и поиск 
                    {
                        // With no free slot there is no ResultKeyboard to fill, so saving and
                        // searching are blocked rather than left to fail later.
                        btnSaveKeyboard.Enabled = false;
                        btnSearchKeyboard.Enabled = false;
                        // The id box shows the reason instead of a code. ReadOnly keeps the user
                        // from typing over it while both buttons are disabled.
                        txtKeyboardId.Text = "Нет места";
                        txtKeyboardId.ReadOnly = true;
                    }
                }
            }
            // This runs after InitializeComponent so the control tree it walks already exists.
            ToolTipProvider.SubscribeToEvents(this.Controls);
        }


        //выбор хозяина в выпадающем списке
        private void SelectOwnerInList(ComboBox cmb, byte ownerId)
        {
            // If no item has the given id, the selection is cleared rather than left on an earlier
            // owner.
            foreach (OwnerForList o in cmb.Items)
            {
                // The foreach casts every item to OwnerForList, so the combo must hold only
                // OwnerForList items. Load makes sure of that by clearing it before filling. Any
                // other item would throw InvalidCastException.
                if(o.OwnerId == ownerId)
                {
                    cmb.SelectedItem = o;
                    return;
                }
            }
            cmb.SelectedItem = null;
        }


        //отображение формы для редактирования устройства
        private void ShowEditForm()
        {
            //прячем все страницы
            tanNewOnOffDevice.TabPages.Remove(tabNewBrelok);
            // Removing all three pages and adding back one leaves a single page, which then
            // becomes SelectedTab. The search, timer and code handlers rely on SelectedTab to
            // decide whether an incoming value belongs to this dialog.
            tanNewOnOffDevice.TabPages.Remove(tabNewIButton);
            tanNewOnOffDevice.TabPages.Remove(tabNewKeyboard);
            //отображаем нужную
            if (DevType == EditDeviceType.Brelok)
            {
                tanNewOnOffDevice.TabPages.Add(tabNewBrelok);
                //заполняем поля формы эл-тами брелока
                chbBrelokSiren.Checked = ResultBrelok.exit1;
                chbBrelokReley1.Checked = ResultBrelok.exit2;
                chbBrelokReley2.Checked = ResultBrelok.exit3;
                chbBrelokTransistor.Checked = ResultBrelok.exit4;
                // main_btn_on maps to full guard and secondary_btn_on to partial guard.
                // btnSave_Click writes them back the same way.
                chbBrelokFullGuard.Checked = ResultBrelok.main_btn_on;
                chbBrelokPartGuard.Checked = ResultBrelok.secondary_btn_on;

                // An inactive entry is an empty slot. It gets a blank code, a default name from
                // the owner id (id 0 gives "Брелок 1") and the default voice message.
                if (ResultBrelok.active)//если это существующий элемент заполняем имеющимися эл-тами
                {
                    // "X8" writes eight upper-case hex digits with leading zeros, so 0x1A2B
                    // becomes "00001A2B". btnSave_Click compares the box text with this exact
                    // form.
                    txtBrelokCode.Text = ResultBrelok.code_crc16.ToString("X8");
                    txtBrelokAlarmButtonName.Text = ResultBrelok.Name;
                    cmbBrelokAlarmButtonVoiceMessage.SelectedItem = Multizone_HW3.GetVoiceMsgFromByte(ResultBrelok.voice_msg);
                }
                else//если элемента нет дефолтными эл-тами
                {
                    txtBrelokCode.Text = "";
                    txtBrelokAlarmButtonName.Text = "Брелок " + (EditDevOwnerId + 1).ToString();
                    cmbBrelokAlarmButtonVoiceMessage.SelectedItem = Multizone_HW3.GetVoiceMsgFromByte(154);
                }
                //выбираем владельца
                SelectOwnerInList(cmbBrelokOwner, EditDevOwnerId);
                // The owner is fixed while editing, because the entry belongs to that owner's
                // slot.
                cmbBrelokOwner.Enabled = false;
            }
            // The iButton id is stored as a string and shown unchanged, with no hex formatting.
            // The id box allows up to 16 characters.
            if(DevType == EditDeviceType.Button)
            {
                tanNewOnOffDevice.TabPages.Add(tabNewIButton);
                //заполняем поля формы эл-тами iButton
                chbIButtonSiren.Checked = ResultButton.exit1;
                chbIButtonReley1.Checked = ResultButton.exit2;
                chbIButtonReley2.Checked = ResultButton.exit3;
                chbIButtonTransistor.Checked = ResultButton.exit4;
                chbIButtonFullGuard.Checked = ResultButton.on_off_guard;
                txtIButtonId.Text = ResultButton.button;
                //выбираем владельца
                SelectOwnerInList(cmbIButtonOwner, EditDevOwnerId);
                // As with fobs, the owner cannot be changed while editing an existing iButton.
                cmbIButtonOwner.Enabled = false;
            }
            if(DevType == EditDeviceType.Keyboard)
            {
                // Unlike the fob branch there is no active check here. Whatever code, name and
                // voice value the slot holds are shown as they are, even for an unused slot.
                tanNewOnOffDevice.TabPages.Add(tabNewKeyboard);
                //заполняем поля формы эл-тами клавиатуры
                Multizone_HW3.KeyboardCode k = ResultKeyboard;

                chbKeyboardSiren.Checked = k.exit1;
                chbKeyboardReley1.Checked = k.exit2;
                chbKeyboardReley2.Checked = k.exit3;
                chbKeyboardTransistor.Checked = k.exit4;
                // Eight hex digits, which matches the exact length of 8 that btnSaveKeyboard_Click
                // requires.
                txtKeyboardId.Text = k.code_crc16.ToString("X8");
                txtKeyboardAlarmButtonName.Text = k.Name;
                cmbKeyboardAlarmButtonVoiceMessage.SelectedItem = Multizone_HW3.GetVoiceMsgFromByte(k.voice_msg);
            }
        }

        //очистка ресурсов
        protected override void Dispose(bool disposing)
        {
            // components is created only by the designer when needed, so the null check covers
            // forms without any.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // These handlers are attached in FrmNewOnOffDevice_Load. Removing them here stops the
            // model from calling into a disposed form after it closes.
            CurrentModel.Event_FarwardedMessageReceived -= CurrentModel_Event_FarwardedMessageReceived;
            // If Load never ran, removing handlers that were never added does nothing in C#, so
            // Dispose is fine to call either way.
            CurrentModel.Event_RadioCommandTimerTick -= CurrentModel_RadioCommandTimerTick;
            // The base class is disposed last, after the model can no longer call this form.
            base.Dispose(disposing);
        }

        //загрузка формы
        private void FrmNewOnOffDevice_Load(object sender, EventArgs e)
        {
            //подписываемся на события из модели
            CurrentModel.Event_RadioCommandTimerTick += CurrentModel_RadioCommandTimerTick;
            // Both subscriptions are made here, not in the constructor, so the form only hears
            // events once it is actually shown.
            CurrentModel.Event_FarwardedMessageReceived += CurrentModel_Event_FarwardedMessageReceived;
            //получаем список владельцев и заполняем их в выпадающих списках
            DataTable owners = CurrentModel.GetDeviceOwners();
            // Clearing first means the combos hold only OwnerForList items. SelectOwnerInList
            // casts to that type.
            cmbBrelokOwner.Items.Clear();
            cmbIButtonOwner.Items.Clear();
            //прячем дополнительные поля
            gpbBrelokAdditional.Visible = false;
            gpbIButtonAdditional.Visible = false;
            gpbKeyboardAdditional.Visible = false;
            //запоняем выпадающие списки
            foreach (DataRow row in owners.Rows)
            {
                // The same OwnerForList instance goes into both combos. This lets
                // SelectOwnerInList match on OwnerId in either one.
                OwnerForList o = new OwnerForList();
                o.OwnerName = Convert.ToString(row["OwnerName"]);
                o.OwnerId = Convert.ToByte(row["OwnerId"]);
                cmbBrelokOwner.Items.Add(o);
                cmbIButtonOwner.Items.Add(o);
            }
            // выбираем голосовое собщение для брелка по умолчанию
            cmbBrelokAlarmButtonVoiceMessage.SelectedItem = Multizone_HW3.GetVoiceMsgFromByte(154);
            //проверяем, не редактирование ли устройств
            if (CalledFrom == OnOffDeviceCalledFrom.GridOnOffDevices || CalledFrom == OnOffDeviceCalledFrom.UserProperties)
            {
              // This has to come after the combos are filled, because ShowEditForm selects the
              // owner in them.
              ShowEditForm();
            }
        }

        //обработка события получения пересылаемого сообщения
        private void ProcessForwardedMessage(DeviceModel.FarwardedMessageReceivedEventArgs e)
        {
            // Model events can arrive off the UI thread. The call is re-run on the form's thread
            // before any control is touched.
            if(this.InvokeRequired)
            {
                // Invoke blocks the model's thread until the UI thread has run this same method
                // with the same arguments. The second pass then takes the else branch.
                ForwardedMessageDelegate d = ProcessForwardedMessage;
                this.Invoke(d, new object[] { e });
            }
            else
            {
                // The open tab decides which kind of code this dialog is waiting for. A code for
                // any other tab is dropped.
                TabPage tp = tanNewOnOffDevice.SelectedTab;
                // The code is formatted once and shared by all three branches. For example 0xABC
                // gives "00000ABC".
                string codeAsString = e.Message.code_crc16.ToString("X8");
                // A received code is taken only when its expected type matches the open tab. Fob
                // and keypad codes must also pass the model's type check. iButton codes get no
                // such check here.
                if(e.Message.ExpectedType == Multizone_HW3.SensorType.brelok && tp == tabNewBrelok && CurrentModel.CodeIsBrelok(e.Message.code_crc16))
                {
                    // This already runs on the UI thread, so SetControlText takes its direct
                    // branch.
                    SetControlText(txtBrelokCode, codeAsString);
                }
                else if (e.Message.ExpectedType == Multizone_HW3.SensorType.keyboard && tp == tabNewKeyboard && CurrentModel.CodeIsKeyboard(e.Message.code_crc16))
                {
                    SetControlText(txtKeyboardId, codeAsString);
                }
                else if (e.Message.ExpectedType == Multizone_HW3.SensorType.button && tp == tabNewIButton)
                {
                    // iButton codes come in as a 32-bit number shown as eight hex digits, although
                    // the id box accepts 16 characters.
                    SetControlText(txtIButtonId, codeAsString);
                }
            }
        }
        
        //обработка события получения пересылаемого сообщения
        private void CurrentModel_Event_FarwardedMessageReceived(object sender, DeviceModel.FarwardedMessageReceivedEventArgs e)
        {
            // The event handler only forwards to ProcessForwardedMessage, which can re-invoke
            // itself with just the event args.
            ProcessForwardedMessage(e);
        }

        //установка оставшегося времени до окончания добавнения брелка
        private void SetBrelokTimer(string text)
        {
            // Same pattern as ProcessForwardedMessage: re-enter on the UI thread, then touch the
            // control.
            if (this.InvokeRequired)
            {
                StringDelegate d = SetBrelokTimer;
                this.Invoke(d, new object[] { text });
            }
            else
            {
                // Ticks that arrive while another tab is open are ignored, so the fob button only
                // counts down when its tab is showing.
                if (tanNewOnOffDevice.SelectedTab == tabNewBrelok)
                {
                    // A tick value of 12 gives the caption "Поиск 12".
                    btnSearchBrelok.Text = "Поиск " + text;
                    // A value of "0" ends the countdown, and the button returns to its plain
                    // caption.
                    if (text == "0")
                        btnSearchBrelok.Text = "Поиск";
                }
            }
        }

        //установка оставшегося времени до окончания добавнения кода клавиатуры
        private void SetKeyboardTimer(string text)
        {
            if (this.InvokeRequired)
            {
                StringDelegate d = SetKeyboardTimer;
                this.Invoke(d, new object[] { text });
            }
            else
            {
                if (tanNewOnOffDevice.SelectedTab == tabNewKeyboard)
                {
                    // Same countdown behaviour as the fob button: "Поиск 7" while counting, and
                    // plain "Поиск" once the value reaches "0".
                    btnSearchKeyboard.Text = "Поиск " + text;
                    if (text == "0")
                        btnSearchKeyboard.Text = "Поиск";
                }
            }
        }

        //получение события окончания очередного такта таймера добавления брелока
        private void CurrentModel_RadioCommandTimerTick(object sender, DeviceModel.BrelokReceivedEventArgs e)
        {
            // The tick arguments carry the remaining countdown in OwnerId. IsBrelok picks which
            // search button shows it.
            if(e.IsBrelok)
            {
                // For example, a tick with OwnerId 5 puts "Поиск 5" on the fob search button.
                SetBrelokTimer(e.OwnerId.ToString());
            }
            else
            {
                SetKeyboardTimer(e.OwnerId.ToString());
            }
        }

        //добавление кода брелока
        private void SetBrelokCodeText(string text)
        {
            // Re-enters on the UI thread like the other setters before writing the fob code box.
            if (this.InvokeRequired)
            {
                StringDelegate d = SetBrelokCodeText;
                this.Invoke(d, new object[] { text });
            }
            else
            {
                // The code is dropped unless the fob tab is open.
                if (tanNewOnOffDevice.SelectedTab == tabNewBrelok)
                {
                    txtBrelokCode.Text = text;
                }
            }
        }

        //добавление кода клавиатуры
        private void SetKeyboardCodeText(string text)
        {
            if (this.InvokeRequired)
            {
                StringDelegate d = SetKeyboardCodeText;
                this.Invoke(d, new object[] { text });
            }
            else
            {
                // The code is dropped unless the keypad tab is open.
                if (tanNewOnOffDevice.SelectedTab == tabNewKeyboard)
                {
                    txtKeyboardId.Text = text;
                }
            }
        }

        //делегат для Invoke
        private delegate void ControlStringDelegate(Control ctn, string text);

        //вставка текста в текстбокс
        private void SetControlText(Control cnt, string text)
        {
            // A general version of the setters above that works on any control.
            // ProcessForwardedMessage uses it for all three code boxes.
            if (this.InvokeRequired)
            {
                ControlStringDelegate d = SetControlText;
                this.Invoke(d, new object[] { cnt, text });
            }
            else
            {
                cnt.Text = text;
            }
        }

        //получение события добавления существующего брелока
        private void CurrentModel_BrelokNotAdded(object sender, DeviceModel.BrelokReceivedEventArgs e)
        {
            // Only fob events are handled here. The code is shown as eight hex digits through
            // SetBrelokCodeText.
            if(e.IsBrelok)
                SetBrelokCodeText(e.CodeCRC16.ToString("X8"));
        }

        //кнопка сохранить брелок была нажата
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Null when nothing is selected. ShowEditForm selects the owner in edit modes, so
            // there this is null only when no listed owner has id EditDevOwnerId.
            OwnerForList owner = (OwnerForList)cmbBrelokOwner.SelectedItem;
            // An owner is required only when adding a new device. In edit mode the owner combo may
            // have no selection, and EditDevOwnerId is used instead.
            if (CalledFrom == OnOffDeviceCalledFrom.BtnNewOnOffDevice && owner == null)//проверяем, указан ли хозяин
            {
                // The check runs before the code check, so a missing owner is reported first.
                Message.Show(this, "Необходимо выбрать хозяина");
            }
            else if (txtBrelokCode.Text.Length == 0)//проверяем, указан ли код брелка
            {
                // This empty-text check runs before parsing, so an empty box never reaches
                // Convert.ToUInt32.
                Message.Show(this, "Не задан код брелока");
            }
            else
            {

                Multizone_HW3.BrelokCode oldBrelok = null;
                // A null owner here means edit mode. The base entry is then built fresh from
                // EditDevOwnerId rather than read from the model.
                if (owner == null)//если вошли через кнопку редактировать из грида
                {
                    // This is a new local object, so in this path the copy-back onto oldBrelok
                    // further down updates nothing outside this method. Its active flag decides
                    // whether the replace prompt appears.
                    oldBrelok = new Multizone_HW3.BrelokCode(EditDevOwnerId);
                }
                else//если через кнопку добавить новый брелок
                {
                    // The copy-back at the end of the save writes onto the object returned here.
                    oldBrelok = CurrentModel.GetOwnerBrelok(owner.OwnerId);
                }

                // Confirmation is asked only when the slot is already active and the typed code
                // differs from the stored one. Re-saving the same code goes straight through.
                if (oldBrelok.active && oldBrelok.code_crc16.ToString("X8") != txtBrelokCode.Text)//если брелок уже установлен спрашиваем подтверждения
                {
                    // Button2 makes "No" the default, so pressing Enter keeps the existing device.
                    // The compare above is on text, so typing "1a2b" for a stored 0x1A2B
                    // ("00001A2B") still brings up this prompt.
                    DialogResult res = MessageBox.Show("У пользователя уже есть такое устройство." + Environment.NewLine + "Вы хотите заменить заменить уже имеющееся устройство на новое?", "Добавление устройства", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                    if (res == DialogResult.No)
                        return;
                }

                // ResultBrelok starts as a field-by-field copy of the old entry. Edits go onto the
                // copy, and oldBrelok is changed only in the add and grid modes below.
                ResultBrelok = new Multizone_HW3.BrelokCode(oldBrelok.brelok_num);
                ResultBrelok.active = oldBrelok.active;
                ResultBrelok.alarm_btn_on = oldBrelok.alarm_btn_on;
                ResultBrelok.brelok_num = oldBrelok.brelok_num;
                ResultBrelok.code_crc16 = oldBrelok.code_crc16;
                ResultBrelok.exit1 = oldBrelok.exit1;
                ResultBrelok.exit2 = oldBrelok.exit2;
                ResultBrelok.exit3 = oldBrelok.exit3;
                ResultBrelok.exit4 = oldBrelok.exit4;
                ResultBrelok.main_btn_on = oldBrelok.main_btn_on;
                ResultBrelok.Name = oldBrelok.Name;
                ResultBrelok.off_btn_on = oldBrelok.off_btn_on;
                ResultBrelok.secondary_btn_on = oldBrelok.secondary_btn_on;
                ResultBrelok.voice_msg = oldBrelok.voice_msg;
                // Starts at 0 and is always replaced by the parse below, or the method returns.
                UInt32 brelockCode = 0;

                // Lower-case digits and short inputs parse too, so "1a2b" and "00001A2B" both give
                // 6699.
                try
                {
                    // Hex parsing rejects non-hex text and anything above 0xFFFFFFFF. Empty text
                    // was already refused above, so only malformed input reaches the catch.
                    brelockCode = Convert.ToUInt32(txtBrelokCode.Text, 16);//смотрим, что у нас в текстбоксе
                }
                catch(Exception)
                {
                    Message.Show(this, "Формат кода неправильный");
                    return;
                }

                // The same model check filters fob codes that arrive by radio in
                // ProcessForwardedMessage.
                if (!CurrentModel.CodeIsBrelok(brelockCode))//смотрим, не указан ли адрес иен брелока в текстбоксе
                {
                    Message.Show(this, "Введенный код не является кодом брелка");
                    return;
                }

                // Keeping the code the entry already has is allowed. A different code must not be
                // used by any other device.
                if (ResultBrelok.code_crc16 != brelockCode && !CurrentModel.CodeNotUsed(brelockCode))//смотрим, не используется ли уже такой код
                {
                    Message.Show(this, "Этот код уже используется");
                    return;
                }
                else
                {
                    //заполняем поля брелока согласно форме
                    ResultBrelok.active = true;
                    // Saved fobs are always active, with the alarm and off buttons on. Only the
                    // guard buttons and outputs come from the form.
                    ResultBrelok.alarm_btn_on = true;
                    // The parsed number is stored, not the box text, so "1a2b" is saved as 0x1A2B.
                    ResultBrelok.code_crc16 = brelockCode;
                    ResultBrelok.Name = txtBrelokAlarmButtonName.Text;
                    ResultBrelok.off_btn_on = true;
                    ResultBrelok.secondary_btn_on = chbBrelokPartGuard.Checked;
                    ResultBrelok.main_btn_on = chbBrelokFullGuard.Checked;
                    ResultBrelok.exit1 = chbBrelokSiren.Checked;
                    ResultBrelok.exit2 = chbBrelokReley1.Checked;
                    ResultBrelok.exit3 = chbBrelokReley2.Checked;
                    ResultBrelok.exit4 = chbBrelokTransistor.Checked;
                    ResultBrelok.Name = txtBrelokAlarmButtonName.Text;
                    // Convert.ToString turns a missing selection into an empty string before it
                    // reaches GetVoiceMsgFromString.
                    string vmsg = Convert.ToString(cmbBrelokAlarmButtonVoiceMessage.SelectedItem);
                    ResultBrelok.voice_msg = Multizone_HW3.GetVoiceMsgFromString(vmsg);
                    // In these two modes the final values are copied back onto oldBrelok. In
                    // user-properties mode only ResultBrelok carries them.
                    if(CalledFrom == OnOffDeviceCalledFrom.GridOnOffDevices || CalledFrom == OnOffDeviceCalledFrom.BtnNewOnOffDevice)//если в режиме добавления, то обновляем данные в памяти модели (список брелков которые останутся в устройстве после всех действий)
                    {
                        // Every field is copied one by one onto the existing object, so anything
                        // else that holds a reference to oldBrelok sees the new values.
                        oldBrelok.active = ResultBrelok.active;
                        oldBrelok.alarm_btn_on = ResultBrelok.alarm_btn_on;
                        oldBrelok.brelok_num = ResultBrelok.brelok_num;
                        oldBrelok.code_crc16 = ResultBrelok.code_crc16;
                        oldBrelok.exit1 = ResultBrelok.exit1;
                        oldBrelok.exit2 = ResultBrelok.exit2;
                        oldBrelok.exit3 = ResultBrelok.exit3;
                        oldBrelok.exit4 = ResultBrelok.exit4;
                        oldBrelok.main_btn_on = ResultBrelok.main_btn_on;
                        oldBrelok.Name = ResultBrelok.Name;
                        oldBrelok.off_btn_on = ResultBrelok.off_btn_on;
                        oldBrelok.secondary_btn_on = ResultBrelok.secondary_btn_on;
                        oldBrelok.voice_msg = ResultBrelok.voice_msg;
                    }
                    // DialogResult is set before Close so the caller sees OK only on a successful
                    // save.
                    DialogResult = DialogResult.OK;//возвращаем результат ОК
                    // Close raises FormClosing, so the disable command is also sent after a save.
                    Close();
                }
            }
        }

        //кнопка отмена была нажата
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // DialogResult is not set to OK here, so the caller should check it rather than the
            // Result fields. Those may still hold what the constructor put in them.
            Close();
        }

        //кнопка сохранить IButton была нажата
        private void btnSaveIButton_Click(object sender, EventArgs e)
        {
            OwnerForList owner = (OwnerForList)cmbIButtonOwner.SelectedItem;
            if (CalledFrom == OnOffDeviceCalledFrom.BtnNewOnOffDevice && owner == null)//проверяем, указан ли хозяин
            {
                Message.Show(this, "Необходимо выбрать хозяина");
            }
            else//если хозяин указан то продолжаем работу
            {
                byte ownerId;
                // As with fobs, a null owner means edit mode and the slot comes from
                // EditDevOwnerId.
                if (owner == null)//если вошли через кнопку редактировать из грида
                {
                    // In edit modes ShowEditForm normally selects the owner, so this fallback runs
                    // only when no listed owner has that id.
                    ownerId = EditDevOwnerId;
                }
                else//если через кнопку добавить новый iButton
                {
                    ownerId = owner.OwnerId;
                }

                // Only used for the replace prompt. The result that is saved is built from scratch
                // below.
                Multizone_HW3.IButton oldIButton = CurrentModel.GetOwnerIButton(ownerId);
                // The replace prompt appears only when the owner already has an active iButton
                // with a different id.
                if (oldIButton.Active && oldIButton.button != txtIButtonId.Text)//если брелок уже установлен спрашиваем подтверждения
                {
                    // As for fobs, "No" is the default, and answering No leaves everything
                    // unchanged.
                    DialogResult res = MessageBox.Show("У пользователя уже есть такое устройство." + Environment.NewLine + "Вы хотите заменить заменить уже имеющееся устройство на новое?", "Добавление устройства", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                    if (res == DialogResult.No)
                        return;
                }
                //проверяем, не такое ли устройство уже записан текущему пользователю сервера
                txtIButtonId.Text = txtIButtonId.Text.ToUpper();
                // CheckButtonFormat also receives the owner, and a false result stops the save
                // with nothing changed.
                if (!CurrentModel.CheckButtonFormat(txtIButtonId.Text, ownerId))
                    return;
                // The owner number is passed to the constructor and also set again on the next
                // line.
                ResultButton = new Multizone_HW3.IButton(ownerId);
                ResultButton.owner_num = ownerId;
                ResultButton.button = txtIButtonId.Text;
                ResultButton.exit1 = chbIButtonSiren.Checked;
                ResultButton.exit2 = chbIButtonReley1.Checked;
                ResultButton.exit3 = chbIButtonReley2.Checked;
                ResultButton.exit4 = chbIButtonTransistor.Checked;
                ResultButton.on_off_guard = chbIButtonFullGuard.Checked;
                // Turning guard on and off and driving outputs cannot both be set. Any checked
                // output clears on_off_guard.
                if (ResultButton.exit1 || ResultButton.exit2 || ResultButton.exit3 || ResultButton.exit4)
                    ResultButton.on_off_guard = false;
                // A saved iButton is always active, whichever options were chosen.
                ResultButton.Active = true;
                // In add and grid modes the result is also copied into the entry returned by
                // GetNewIButton for this owner.
                if (CalledFrom == OnOffDeviceCalledFrom.GridOnOffDevices || CalledFrom == OnOffDeviceCalledFrom.BtnNewOnOffDevice)//если в режиме добавления, то обновляем данные в памяти модели (список брелков которые останутся в устройстве после всех действий)
                {
                    // Id comes from the IButton built on the save path, so the entry for this
                    // owner takes the id that new IButton(ownerId) gave it.
                    Multizone_HW3.IButton newIButton = CurrentModel.GetNewIButton(ownerId);
                    newIButton.Active = ResultButton.Active;
                    newIButton.button = ResultButton.button;
                    newIButton.exit1 = ResultButton.exit1;
                    newIButton.exit2 = ResultButton.exit2;
                    newIButton.exit3 = ResultButton.exit3;
                    newIButton.exit4 = ResultButton.exit4;
                    newIButton.Id = ResultButton.Id;
                    newIButton.on_off_guard = ResultButton.on_off_guard;
                    newIButton.owner_num = ResultButton.owner_num;
                }
                // Setting DialogResult before Close gives the caller OK only on this path.
                DialogResult = DialogResult.OK;//возвращаем результат ОК
                Close();
            }
        }

        //кнопка сохранить Клавиатуру была нажата
        private void btnSaveKeyboard_Click(object sender, EventArgs e)
        {
            // The code must be exactly 8 characters, the same width as the "X8" format and the
            // box's MaxLength, so 8 hex digits.
            if (txtKeyboardId.Text.Length != 8)//проверяем, содержит ли текстбокс код проверки клавиатуры
            {
                Message.Show(this, "Необходимо указать код клавиатуры");
            }
            else //заполняем и сохраняем свойства клавиатуры
            {
                // ResultKeyboard must be non-null further down. The constructor keeps save
                // disabled when no free slot exists, so ResultKeyboard has no entry only in that
                // case.
                UInt32 keyboardCode = 0;
                try
                {
                    // Exactly eight characters always fit in 32 bits, so only non-hex characters
                    // reach the catch. For example "0000FFFF" gives 65535.
                    keyboardCode = Convert.ToUInt32(txtKeyboardId.Text, 16);
                }
                catch(Exception)
                {
                    Message.Show(this, "Неправиьный формат кода");
                    return;
                }

                // The same model check filters keypad codes that arrive by radio in
                // ProcessForwardedMessage.
                if (!CurrentModel.CodeIsKeyboard(keyboardCode))
                {
                    Message.Show(this, "Введенный код не является кодом клавиатуры");
                    return;
                }

                // Keeping the slot's current code is allowed. A new code must not already be used.
                if (ResultKeyboard.code_crc16 != keyboardCode && !CurrentModel.CodeNotUsed(keyboardCode))
                {
                    Message.Show(this, "Этот код уже используется");
                    return;
                }
                //сохраняем свойства клавиатуры
                Multizone_HW3.KeyboardCode k = ResultKeyboard;
                // k and ResultKeyboard are the same object, so every assignment below changes
                // ResultKeyboard directly.
                k.active = true;
                k.code_crc16 = keyboardCode;
                // This default name and voice value are overwritten just below when the form
                // supplies them. Slot num 2 gives "Трев.кн 3".
                k.Name = "Трев.кн " + (k.num + 1).ToString();
                k.voice_msg = 154; //значение для трев.кнопки
                k.exit1 = chbKeyboardSiren.Checked;
                k.exit2 = chbKeyboardReley1.Checked;
                k.exit3 = chbKeyboardReley2.Checked;
                k.exit4 = chbKeyboardTransistor.Checked;
                // An empty name box keeps the default from above, so slot 0 saved with no name is
                // called "Трев.кн 1".
                if (txtKeyboardAlarmButtonName.Text.Length > 0)
                    k.Name = txtKeyboardAlarmButtonName.Text;
                string vmsg = Convert.ToString(cmbKeyboardAlarmButtonVoiceMessage.SelectedItem);
                // This always replaces the 154 set above with the value chosen in the combo.
                k.voice_msg = Multizone_HW3.GetVoiceMsgFromString(vmsg);
                // Every keypad gets fixed button settings. The alarm, main and off buttons get
                // group value 3, and the secondary button gets 2.
                k.alarm_btn_groups = 3;
                k.alarm_btn_on = true;
                k.main_btn_groups = 3;
                k.main_btn_on = true;
                k.off_btn_groups = 3;
                k.off_btn_on = true;
                k.secondary_btn_groups = 2;
                k.secondary_btn_on = true;
                // No copy-back step is needed here, unlike fobs and iButtons, because the fields
                // were set on ResultKeyboard itself.
                DialogResult = DialogResult.OK;//возвращаем результат ОК
                Close();
            }
        }

        //кнопка поиск была нажата
        private void btnSearchBrelok_Click(object sender, EventArgs e)
        {
            OwnerForList owner = (OwnerForList)cmbBrelokOwner.SelectedItem;
            // 0xFF is the owner value sent when no owner is selected, which happens in edit mode.
            Byte ownerId = 0xFF;

            // The owner is required only when adding. In edit modes the search goes ahead even
            // with no selection, and then sends 0xFF.
            if (CalledFrom == OnOffDeviceCalledFrom.BtnNewOnOffDevice && owner == null)//проверяем, указан ли хозяин
            {
                Message.Show(this, "Необходимо выбрать хозяина");
            }
            else
            {
                // In edit modes ShowEditForm has normally selected the owner, so its real id is
                // sent.
                if (owner != null)
                    ownerId = owner.OwnerId;
                // SendData takes a batch of commands, and here the batch holds one.
                List<string> commands = new List<string>();
                // The add command goes to the panel, and the code it finds comes back through the
                // forwarded-message event.
                commands.Add(Multizone_HW3.GetAddBrelokCommand(ownerId));//подготавливаем команду добавления брелка в систему
                // The call does not return the code. The countdown and any found code arrive later
                // through the model's tick and forwarded-message events.
                Comm.SendData(commands, Communicator.WorkTypes.CommandWithAnswer);//отправляем команду
            }
        }

        /// <summary>
        /// Wired to TextChanged in InitializeComponent. Any change to the box sets BrelockAdded,
        /// including clearing it.
        /// </summary>
        private void txtBrelokCode_TextChanged(object sender, EventArgs e)
        {
            // The flag is set on every text change, whether typed or filled in by a radio search.
            BrelockAdded = true;//устанавливаем признак, что брелок в форме в оновлен в потоке
        }

        //кнопка отмена на странице iButton была нажата
        private void btnCancelIButton_Click(object sender, EventArgs e)
        {
            // Closes like the fob Cancel button, and FormClosing then sends the disable command.
            Close();
        }

        //кнопка поиск клавиатуры была нажата
        private void btnSearchKeyboard_Click(object sender, EventArgs e)
        {
            // Keypad search takes no owner. Keypads are tied to slots, not owners.
            List<string> commands = new List<string>();
            commands.Add(Multizone_HW3.GetAddKeyboardCommand());//подготавливаем команду добавления клавиатуры в систему
            // As with the fob search, the result arrives through model events and not from this
            // call.
            Comm.SendData(commands, Communicator.WorkTypes.CommandWithAnswer);//отправляем команду
        }

        //кнопка отмена на странице клавиатуры была нажата
        private void btnCancelKeyboard_Click(object sender, EventArgs e)
        {
            // Closes like the other Cancel buttons.
            Close();
        }

        //форма закрывается
        private void FrmNewOnOffDevice_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing always tries to send the disable command so no search stays running on the
            // panel. It is sent only while the connection is up.
            List<string> commands = new List<string>();
            // The command is built before the connection check, and used only if the check passes.
            commands.Add(Multizone_HW3.GetDisableCommand());
            if (Comm.ConnectionStatus())
            {
                // CommandNoAnswer is used because the form is closing and will not be around to
                // handle a reply.
                Comm.SendData(commands, Communicator.WorkTypes.CommandNoAnswer);
            }
        }

        //флаг задействования дополнительных параметров у брелка изменен
        private void chbBrelokAdditional_CheckedChanged(object sender, EventArgs e)
        {
            // This only shows or hides the group. The values inside it are still read when saving.
            gpbBrelokAdditional.Visible = chbBrelokAdditional.Checked;
        }

        //флаг задействования дополнительных параметров у клавиатуры изменен
        private void chbKeyboardAdditional_CheckedChanged(object sender, EventArgs e)
        {
            // This only shows or hides the group. Its outputs, name and voice value are still
            // saved.
            gpbKeyboardAdditional.Visible = chbKeyboardAdditional.Checked;
        }

        //флаг задействования дополнительных параметров у iButton изменен
        private void chbIButtonAdditional_CheckedChanged(object sender, EventArgs e)
        {
            // This only shows or hides the group. Its outputs and guard flag are still saved.
            gpbIButtonAdditional.Visible = chbIButtonAdditional.Checked;
        }

        //выбор владельца брелока в выпадающем списке завершен
        private void cmbBrelokOwner_DropDownClosed(object sender, EventArgs e)
        {
            // Choosing an owner copies their name into the fob's SMS name field, replacing
            // whatever was typed there.
            OwnerForList owner = (OwnerForList)cmbBrelokOwner.SelectedItem;
            // Null when the list closes without a selection, and then the name box is left alone.
            if (owner != null)
            {
                // MaxLength 15 on the name box limits typing only, so an owner name longer than 15
                // characters is copied in full.
                txtBrelokAlarmButtonName.Text = owner.OwnerName;
            }
        }

        /// <summary>
        /// Builds every control and wires all the event handlers, including Load and FormClosing.
        /// Both voice combos hold the same 32 strings, "нет" then "1" to "31", and their
        /// SelectedItem can only pick one of these.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmNewOnOffDevice));
            this.tanNewOnOffDevice = new System.Windows.Forms.TabControl();
            this.tabNewBrelok = new System.Windows.Forms.TabPage();
            this.gpbBrelokAdditional = new System.Windows.Forms.GroupBox();
            this.chbBrelokPartGuard = new System.Windows.Forms.CheckBox();
            this.gpbBrelokAlarmButton = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cmbBrelokAlarmButtonVoiceMessage = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtBrelokAlarmButtonName = new System.Windows.Forms.TextBox();
            this.chbBrelokReley2 = new System.Windows.Forms.CheckBox();
            this.chbBrelokReley1 = new System.Windows.Forms.CheckBox();
            this.chbBrelokTransistor = new System.Windows.Forms.CheckBox();
            this.chbBrelokSiren = new System.Windows.Forms.CheckBox();
            this.chbBrelokFullGuard = new System.Windows.Forms.CheckBox();
            this.chbBrelokAdditional = new System.Windows.Forms.CheckBox();
            this.btnSearchBrelok = new System.Windows.Forms.Button();
            this.btnCancelBrelok = new System.Windows.Forms.Button();
            this.cmbBrelokOwner = new System.Windows.Forms.ComboBox();
            this.btnSaveBrelok = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtBrelokCode = new System.Windows.Forms.TextBox();
            this.tabNewIButton = new System.Windows.Forms.TabPage();
            this.gpbIButtonAdditional = new System.Windows.Forms.GroupBox();
            this.gpbIButtonExits = new System.Windows.Forms.GroupBox();
            this.chbIButtonReley2 = new System.Windows.Forms.CheckBox();
            this.chbIButtonReley1 = new System.Windows.Forms.CheckBox();
            this.chbIButtonTransistor = new System.Windows.Forms.CheckBox();
            this.chbIButtonSiren = new System.Windows.Forms.CheckBox();
            this.chbIButtonAdditional = new System.Windows.Forms.CheckBox();
            this.btnCancelIButton = new System.Windows.Forms.Button();
            this.btnSaveIButton = new System.Windows.Forms.Button();
            this.cmbIButtonOwner = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtIButtonId = new System.Windows.Forms.TextBox();
            this.tabNewKeyboard = new System.Windows.Forms.TabPage();
            this.chbKeyboardAdditional = new System.Windows.Forms.CheckBox();
            this.btnSearchKeyboard = new System.Windows.Forms.Button();
            this.btnCancelKeyboard = new System.Windows.Forms.Button();
            this.btnSaveKeyboard = new System.Windows.Forms.Button();
            this.gpbKeyboardAdditional = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.cmbKeyboardAlarmButtonVoiceMessage = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtKeyboardAlarmButtonName = new System.Windows.Forms.TextBox();
            this.chbKeyboardReley2 = new System.Windows.Forms.CheckBox();
            this.chbKeyboardReley1 = new System.Windows.Forms.CheckBox();
            this.chbKeyboardTransistor = new System.Windows.Forms.CheckBox();
            this.chbKeyboardSiren = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtKeyboardId = new System.Windows.Forms.TextBox();
            this.chbIButtonFullGuard = new System.Windows.Forms.CheckBox();
            this.tanNewOnOffDevice.SuspendLayout();
            this.tabNewBrelok.SuspendLayout();
            this.gpbBrelokAdditional.SuspendLayout();
            this.gpbBrelokAlarmButton.SuspendLayout();
            this.tabNewIButton.SuspendLayout();
            this.gpbIButtonAdditional.SuspendLayout();
            this.gpbIButtonExits.SuspendLayout();
            this.tabNewKeyboard.SuspendLayout();
            this.gpbKeyboardAdditional.SuspendLayout();
            this.SuspendLayout();
            // 
            // tanNewOnOffDevice
            // 
            this.tanNewOnOffDevice.Controls.Add(this.tabNewBrelok);
            this.tanNewOnOffDevice.Controls.Add(this.tabNewIButton);
            this.tanNewOnOffDevice.Controls.Add(this.tabNewKeyboard);
            this.tanNewOnOffDevice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tanNewOnOffDevice.Location = new System.Drawing.Point(0, 0);
            this.tanNewOnOffDevice.Name = "tanNewOnOffDevice";
            this.tanNewOnOffDevice.SelectedIndex = 0;
            this.tanNewOnOffDevice.Size = new System.Drawing.Size(290, 371);
            this.tanNewOnOffDevice.TabIndex = 0;
            // 
            // tabNewBrelok
            // 
            this.tabNewBrelok.Controls.Add(this.gpbBrelokAdditional);
            this.tabNewBrelok.Controls.Add(this.chbBrelokAdditional);
            this.tabNewBrelok.Controls.Add(this.btnSearchBrelok);
            this.tabNewBrelok.Controls.Add(this.btnCancelBrelok);
            this.tabNewBrelok.Controls.Add(this.cmbBrelokOwner);
            this.tabNewBrelok.Controls.Add(this.btnSaveBrelok);
            this.tabNewBrelok.Controls.Add(this.label2);
            this.tabNewBrelok.Controls.Add(this.label1);
            this.tabNewBrelok.Controls.Add(this.txtBrelokCode);
            this.tabNewBrelok.Location = new System.Drawing.Point(4, 22);
            this.tabNewBrelok.Name = "tabNewBrelok";
            this.tabNewBrelok.Padding = new System.Windows.Forms.Padding(3);
            this.tabNewBrelok.Size = new System.Drawing.Size(282, 345);
            this.tabNewBrelok.TabIndex = 0;
            this.tabNewBrelok.Text = "Новый брелок";
            this.tabNewBrelok.UseVisualStyleBackColor = true;
            // 
            // gpbBrelokAdditional
            // 
            this.gpbBrelokAdditional.Controls.Add(this.chbBrelokPartGuard);
            this.gpbBrelokAdditional.Controls.Add(this.gpbBrelokAlarmButton);
            this.gpbBrelokAdditional.Controls.Add(this.chbBrelokFullGuard);
            this.gpbBrelokAdditional.Location = new System.Drawing.Point(25, 101);
            this.gpbBrelokAdditional.Name = "gpbBrelokAdditional";
            this.gpbBrelokAdditional.Size = new System.Drawing.Size(240, 159);
            this.gpbBrelokAdditional.TabIndex = 30;
            this.gpbBrelokAdditional.TabStop = false;
            this.gpbBrelokAdditional.Text = "Дополнительные параметры";
            // 
            // chbBrelokPartGuard
            // 
            this.chbBrelokPartGuard.AutoSize = true;
            this.chbBrelokPartGuard.Location = new System.Drawing.Point(135, 19);
            this.chbBrelokPartGuard.Name = "chbBrelokPartGuard";
            this.chbBrelokPartGuard.Size = new System.Drawing.Size(80, 30);
            this.chbBrelokPartGuard.TabIndex = 30;
            this.chbBrelokPartGuard.Text = "Частичная\r\nохрана";
            this.chbBrelokPartGuard.UseVisualStyleBackColor = true;
            // 
            // gpbBrelokAlarmButton
            // 
            this.gpbBrelokAlarmButton.Controls.Add(this.label7);
            this.gpbBrelokAlarmButton.Controls.Add(this.cmbBrelokAlarmButtonVoiceMessage);
            this.gpbBrelokAlarmButton.Controls.Add(this.label6);
            this.gpbBrelokAlarmButton.Controls.Add(this.txtBrelokAlarmButtonName);
            this.gpbBrelokAlarmButton.Controls.Add(this.chbBrelokReley2);
            this.gpbBrelokAlarmButton.Controls.Add(this.chbBrelokReley1);
            this.gpbBrelokAlarmButton.Controls.Add(this.chbBrelokTransistor);
            this.gpbBrelokAlarmButton.Controls.Add(this.chbBrelokSiren);
            this.gpbBrelokAlarmButton.Location = new System.Drawing.Point(11, 55);
            this.gpbBrelokAlarmButton.Name = "gpbBrelokAlarmButton";
            this.gpbBrelokAlarmButton.Size = new System.Drawing.Size(212, 94);
            this.gpbBrelokAlarmButton.TabIndex = 21;
            this.gpbBrelokAlarmButton.TabStop = false;
            this.gpbBrelokAlarmButton.Text = "Тревожная кнопка включает";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(145, 49);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(26, 13);
            this.label7.TabIndex = 28;
            this.label7.Text = "Г.С.";
            // 
            // cmbBrelokAlarmButtonVoiceMessage
            // 
            this.cmbBrelokAlarmButtonVoiceMessage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBrelokAlarmButtonVoiceMessage.FormattingEnabled = true;
            this.cmbBrelokAlarmButtonVoiceMessage.Items.AddRange(new object[] {
            "нет",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "23",
            "24",
            "25",
            "26",
            "27",
            "28",
            "29",
            "30",
            "31"});
            this.cmbBrelokAlarmButtonVoiceMessage.Location = new System.Drawing.Point(113, 65);
            this.cmbBrelokAlarmButtonVoiceMessage.Name = "cmbBrelokAlarmButtonVoiceMessage";
            this.cmbBrelokAlarmButtonVoiceMessage.Size = new System.Drawing.Size(93, 21);
            this.cmbBrelokAlarmButtonVoiceMessage.TabIndex = 27;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 49);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(92, 13);
            this.label6.TabIndex = 26;
            this.label6.Text = "Название в SMS";
            // 
            // txtBrelokAlarmButtonName
            // 
            this.txtBrelokAlarmButtonName.Location = new System.Drawing.Point(6, 65);
            this.txtBrelokAlarmButtonName.MaxLength = 15;
            this.txtBrelokAlarmButtonName.Name = "txtBrelokAlarmButtonName";
            this.txtBrelokAlarmButtonName.Size = new System.Drawing.Size(100, 20);
            this.txtBrelokAlarmButtonName.TabIndex = 25;
            // 
            // chbBrelokReley2
            // 
            this.chbBrelokReley2.AutoSize = true;
            this.chbBrelokReley2.Location = new System.Drawing.Point(119, 31);
            this.chbBrelokReley2.Name = "chbBrelokReley2";
            this.chbBrelokReley2.Size = new System.Drawing.Size(60, 17);
            this.chbBrelokReley2.TabIndex = 24;
            this.chbBrelokReley2.Text = "Реле 2";
            this.chbBrelokReley2.UseVisualStyleBackColor = true;
            // 
            // chbBrelokReley1
            // 
            this.chbBrelokReley1.AutoSize = true;
            this.chbBrelokReley1.Location = new System.Drawing.Point(119, 14);
            this.chbBrelokReley1.Name = "chbBrelokReley1";
            this.chbBrelokReley1.Size = new System.Drawing.Size(60, 17);
            this.chbBrelokReley1.TabIndex = 23;
            this.chbBrelokReley1.Text = "Реле 1";
            this.chbBrelokReley1.UseVisualStyleBackColor = true;
            // 
            // chbBrelokTransistor
            // 
            this.chbBrelokTransistor.AutoSize = true;
            this.chbBrelokTransistor.Location = new System.Drawing.Point(6, 31);
            this.chbBrelokTransistor.Name = "chbBrelokTransistor";
            this.chbBrelokTransistor.Size = new System.Drawing.Size(73, 17);
            this.chbBrelokTransistor.TabIndex = 22;
            this.chbBrelokTransistor.Text = "Тр.выход";
            this.chbBrelokTransistor.UseVisualStyleBackColor = true;
            // 
            // chbBrelokSiren
            // 
            this.chbBrelokSiren.AutoSize = true;
            this.chbBrelokSiren.Location = new System.Drawing.Point(6, 14);
            this.chbBrelokSiren.Name = "chbBrelokSiren";
            this.chbBrelokSiren.Size = new System.Drawing.Size(63, 17);
            this.chbBrelokSiren.TabIndex = 21;
            this.chbBrelokSiren.Text = "Сирена";
            this.chbBrelokSiren.UseVisualStyleBackColor = true;
            // 
            // chbBrelokFullGuard
            // 
            this.chbBrelokFullGuard.AutoSize = true;
            this.chbBrelokFullGuard.Location = new System.Drawing.Point(22, 19);
            this.chbBrelokFullGuard.Name = "chbBrelokFullGuard";
            this.chbBrelokFullGuard.Size = new System.Drawing.Size(64, 30);
            this.chbBrelokFullGuard.TabIndex = 29;
            this.chbBrelokFullGuard.Text = "Полная\r\nохрана";
            this.chbBrelokFullGuard.UseVisualStyleBackColor = true;
            // 
            // chbBrelokAdditional
            // 
            this.chbBrelokAdditional.AutoSize = true;
            this.chbBrelokAdditional.Location = new System.Drawing.Point(51, 78);
            this.chbBrelokAdditional.Name = "chbBrelokAdditional";
            this.chbBrelokAdditional.Size = new System.Drawing.Size(174, 17);
            this.chbBrelokAdditional.TabIndex = 29;
            this.chbBrelokAdditional.Text = "Дополнительные параметры";
            this.chbBrelokAdditional.UseVisualStyleBackColor = true;
            this.chbBrelokAdditional.CheckedChanged += new System.EventHandler(this.chbBrelokAdditional_CheckedChanged);
            // 
            // btnSearchBrelok
            // 
            this.btnSearchBrelok.Location = new System.Drawing.Point(110, 279);
            this.btnSearchBrelok.Name = "btnSearchBrelok";
            this.btnSearchBrelok.Size = new System.Drawing.Size(75, 23);
            this.btnSearchBrelok.TabIndex = 22;
            this.btnSearchBrelok.Text = "Поиск";
            this.btnSearchBrelok.UseVisualStyleBackColor = true;
            this.btnSearchBrelok.Click += new System.EventHandler(this.btnSearchBrelok_Click);
            // 
            // btnCancelBrelok
            // 
            this.btnCancelBrelok.Location = new System.Drawing.Point(144, 308);
            this.btnCancelBrelok.Name = "btnCancelBrelok";
            this.btnCancelBrelok.Size = new System.Drawing.Size(75, 23);
            this.btnCancelBrelok.TabIndex = 15;
            this.btnCancelBrelok.Text = "Отмена";
            this.btnCancelBrelok.UseVisualStyleBackColor = true;
            this.btnCancelBrelok.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // cmbBrelokOwner
            // 
            this.cmbBrelokOwner.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBrelokOwner.FormattingEnabled = true;
            this.cmbBrelokOwner.Location = new System.Drawing.Point(98, 16);
            this.cmbBrelokOwner.Name = "cmbBrelokOwner";
            this.cmbBrelokOwner.Size = new System.Drawing.Size(117, 21);
            this.cmbBrelokOwner.TabIndex = 8;
            this.cmbBrelokOwner.DropDownClosed += new System.EventHandler(this.cmbBrelokOwner_DropDownClosed);
            // 
            // btnSaveBrelok
            // 
            this.btnSaveBrelok.Location = new System.Drawing.Point(63, 308);
            this.btnSaveBrelok.Name = "btnSaveBrelok";
            this.btnSaveBrelok.Size = new System.Drawing.Size(75, 23);
            this.btnSaveBrelok.TabIndex = 14;
            this.btnSaveBrelok.Text = "Сохранить";
            this.btnSaveBrelok.UseVisualStyleBackColor = true;
            this.btnSaveBrelok.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(33, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "ИД номер";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(33, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Владелец";
            // 
            // txtBrelokCode
            // 
            this.txtBrelokCode.BackColor = System.Drawing.SystemColors.Window;
            this.txtBrelokCode.Location = new System.Drawing.Point(98, 45);
            this.txtBrelokCode.MaxLength = 8;
            this.txtBrelokCode.Name = "txtBrelokCode";
            this.txtBrelokCode.Size = new System.Drawing.Size(117, 20);
            this.txtBrelokCode.TabIndex = 5;
            this.txtBrelokCode.TextChanged += new System.EventHandler(this.txtBrelokCode_TextChanged);
            // 
            // tabNewIButton
            // 
            this.tabNewIButton.Controls.Add(this.gpbIButtonAdditional);
            this.tabNewIButton.Controls.Add(this.chbIButtonAdditional);
            this.tabNewIButton.Controls.Add(this.btnCancelIButton);
            this.tabNewIButton.Controls.Add(this.btnSaveIButton);
            this.tabNewIButton.Controls.Add(this.cmbIButtonOwner);
            this.tabNewIButton.Controls.Add(this.label3);
            this.tabNewIButton.Controls.Add(this.label4);
            this.tabNewIButton.Controls.Add(this.txtIButtonId);
            this.tabNewIButton.Location = new System.Drawing.Point(4, 22);
            this.tabNewIButton.Name = "tabNewIButton";
            this.tabNewIButton.Padding = new System.Windows.Forms.Padding(3);
            this.tabNewIButton.Size = new System.Drawing.Size(282, 345);
            this.tabNewIButton.TabIndex = 1;
            this.tabNewIButton.Text = "Новый IButton";
            this.tabNewIButton.UseVisualStyleBackColor = true;
            // 
            // gpbIButtonAdditional
            // 
            this.gpbIButtonAdditional.Controls.Add(this.chbIButtonFullGuard);
            this.gpbIButtonAdditional.Controls.Add(this.gpbIButtonExits);
            this.gpbIButtonAdditional.Location = new System.Drawing.Point(25, 101);
            this.gpbIButtonAdditional.Name = "gpbIButtonAdditional";
            this.gpbIButtonAdditional.Size = new System.Drawing.Size(240, 159);
            this.gpbIButtonAdditional.TabIndex = 31;
            this.gpbIButtonAdditional.TabStop = false;
            this.gpbIButtonAdditional.Text = "Дополнительные параметры";
            // 
            // gpbIButtonExits
            // 
            this.gpbIButtonExits.Controls.Add(this.chbIButtonReley2);
            this.gpbIButtonExits.Controls.Add(this.chbIButtonReley1);
            this.gpbIButtonExits.Controls.Add(this.chbIButtonTransistor);
            this.gpbIButtonExits.Controls.Add(this.chbIButtonSiren);
            this.gpbIButtonExits.Location = new System.Drawing.Point(36, 78);
            this.gpbIButtonExits.Name = "gpbIButtonExits";
            this.gpbIButtonExits.Size = new System.Drawing.Size(170, 75);
            this.gpbIButtonExits.TabIndex = 26;
            this.gpbIButtonExits.TabStop = false;
            this.gpbIButtonExits.Text = "IButton включает";
            // 
            // chbIButtonReley2
            // 
            this.chbIButtonReley2.AutoSize = true;
            this.chbIButtonReley2.Location = new System.Drawing.Point(95, 46);
            this.chbIButtonReley2.Name = "chbIButtonReley2";
            this.chbIButtonReley2.Size = new System.Drawing.Size(60, 17);
            this.chbIButtonReley2.TabIndex = 24;
            this.chbIButtonReley2.Text = "Реле 2";
            this.chbIButtonReley2.UseVisualStyleBackColor = true;
            // 
            // chbIButtonReley1
            // 
            this.chbIButtonReley1.AutoSize = true;
            this.chbIButtonReley1.Location = new System.Drawing.Point(95, 19);
            this.chbIButtonReley1.Name = "chbIButtonReley1";
            this.chbIButtonReley1.Size = new System.Drawing.Size(60, 17);
            this.chbIButtonReley1.TabIndex = 23;
            this.chbIButtonReley1.Text = "Реле 1";
            this.chbIButtonReley1.UseVisualStyleBackColor = true;
            // 
            // chbIButtonTransistor
            // 
            this.chbIButtonTransistor.AutoSize = true;
            this.chbIButtonTransistor.Location = new System.Drawing.Point(6, 46);
            this.chbIButtonTransistor.Name = "chbIButtonTransistor";
            this.chbIButtonTransistor.Size = new System.Drawing.Size(73, 17);
            this.chbIButtonTransistor.TabIndex = 22;
            this.chbIButtonTransistor.Text = "Тр.выход";
            this.chbIButtonTransistor.UseVisualStyleBackColor = true;
            // 
            // chbIButtonSiren
            // 
            this.chbIButtonSiren.AutoSize = true;
            this.chbIButtonSiren.Location = new System.Drawing.Point(6, 19);
            this.chbIButtonSiren.Name = "chbIButtonSiren";
            this.chbIButtonSiren.Size = new System.Drawing.Size(63, 17);
            this.chbIButtonSiren.TabIndex = 21;
            this.chbIButtonSiren.Text = "Сирена";
            this.chbIButtonSiren.UseVisualStyleBackColor = true;
            // 
            // chbIButtonAdditional
            // 
            this.chbIButtonAdditional.AutoSize = true;
            this.chbIButtonAdditional.Location = new System.Drawing.Point(51, 78);
            this.chbIButtonAdditional.Name = "chbIButtonAdditional";
            this.chbIButtonAdditional.Size = new System.Drawing.Size(174, 17);
            this.chbIButtonAdditional.TabIndex = 30;
            this.chbIButtonAdditional.Text = "Дополнительные параметры";
            this.chbIButtonAdditional.UseVisualStyleBackColor = true;
            this.chbIButtonAdditional.CheckedChanged += new System.EventHandler(this.chbIButtonAdditional_CheckedChanged);
            // 
            // btnCancelIButton
            // 
            this.btnCancelIButton.Location = new System.Drawing.Point(125, 314);
            this.btnCancelIButton.Name = "btnCancelIButton";
            this.btnCancelIButton.Size = new System.Drawing.Size(75, 23);
            this.btnCancelIButton.TabIndex = 28;
            this.btnCancelIButton.Text = "Отмена";
            this.btnCancelIButton.UseVisualStyleBackColor = true;
            this.btnCancelIButton.Click += new System.EventHandler(this.btnCancelIButton_Click);
            // 
            // btnSaveIButton
            // 
            this.btnSaveIButton.Location = new System.Drawing.Point(44, 314);
            this.btnSaveIButton.Name = "btnSaveIButton";
            this.btnSaveIButton.Size = new System.Drawing.Size(75, 23);
            this.btnSaveIButton.TabIndex = 27;
            this.btnSaveIButton.Text = "Сохранить";
            this.btnSaveIButton.UseVisualStyleBackColor = true;
            this.btnSaveIButton.Click += new System.EventHandler(this.btnSaveIButton_Click);
            // 
            // cmbIButtonOwner
            // 
            this.cmbIButtonOwner.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIButtonOwner.FormattingEnabled = true;
            this.cmbIButtonOwner.Location = new System.Drawing.Point(98, 16);
            this.cmbIButtonOwner.Name = "cmbIButtonOwner";
            this.cmbIButtonOwner.Size = new System.Drawing.Size(117, 21);
            this.cmbIButtonOwner.TabIndex = 25;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(33, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 13);
            this.label3.TabIndex = 24;
            this.label3.Text = "ИД номер";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(33, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 13);
            this.label4.TabIndex = 23;
            this.label4.Text = "Владелец";
            // 
            // txtIButtonId
            // 
            this.txtIButtonId.Location = new System.Drawing.Point(98, 45);
            this.txtIButtonId.MaxLength = 16;
            this.txtIButtonId.Name = "txtIButtonId";
            this.txtIButtonId.Size = new System.Drawing.Size(117, 20);
            this.txtIButtonId.TabIndex = 22;
            // 
            // tabNewKeyboard
            // 
            this.tabNewKeyboard.Controls.Add(this.chbKeyboardAdditional);
            this.tabNewKeyboard.Controls.Add(this.btnSearchKeyboard);
            this.tabNewKeyboard.Controls.Add(this.btnCancelKeyboard);
            this.tabNewKeyboard.Controls.Add(this.btnSaveKeyboard);
            this.tabNewKeyboard.Controls.Add(this.gpbKeyboardAdditional);
            this.tabNewKeyboard.Controls.Add(this.label5);
            this.tabNewKeyboard.Controls.Add(this.txtKeyboardId);
            this.tabNewKeyboard.Location = new System.Drawing.Point(4, 22);
            this.tabNewKeyboard.Name = "tabNewKeyboard";
            this.tabNewKeyboard.Size = new System.Drawing.Size(282, 345);
            this.tabNewKeyboard.TabIndex = 2;
            this.tabNewKeyboard.Text = "Новая клавиатура";
            this.tabNewKeyboard.UseVisualStyleBackColor = true;
            // 
            // chbKeyboardAdditional
            // 
            this.chbKeyboardAdditional.AutoSize = true;
            this.chbKeyboardAdditional.Location = new System.Drawing.Point(51, 65);
            this.chbKeyboardAdditional.Name = "chbKeyboardAdditional";
            this.chbKeyboardAdditional.Size = new System.Drawing.Size(174, 17);
            this.chbKeyboardAdditional.TabIndex = 31;
            this.chbKeyboardAdditional.Text = "Дополнительные параметры";
            this.chbKeyboardAdditional.UseVisualStyleBackColor = true;
            this.chbKeyboardAdditional.CheckedChanged += new System.EventHandler(this.chbKeyboardAdditional_CheckedChanged);
            // 
            // btnSearchKeyboard
            // 
            this.btnSearchKeyboard.Location = new System.Drawing.Point(98, 192);
            this.btnSearchKeyboard.Name = "btnSearchKeyboard";
            this.btnSearchKeyboard.Size = new System.Drawing.Size(75, 23);
            this.btnSearchKeyboard.TabIndex = 29;
            this.btnSearchKeyboard.Text = "Поиск";
            this.btnSearchKeyboard.UseVisualStyleBackColor = true;
            this.btnSearchKeyboard.Click += new System.EventHandler(this.btnSearchKeyboard_Click);
            // 
            // btnCancelKeyboard
            // 
            this.btnCancelKeyboard.Location = new System.Drawing.Point(132, 222);
            this.btnCancelKeyboard.Name = "btnCancelKeyboard";
            this.btnCancelKeyboard.Size = new System.Drawing.Size(75, 23);
            this.btnCancelKeyboard.TabIndex = 28;
            this.btnCancelKeyboard.Text = "Отмена";
            this.btnCancelKeyboard.UseVisualStyleBackColor = true;
            this.btnCancelKeyboard.Click += new System.EventHandler(this.btnCancelKeyboard_Click);
            // 
            // btnSaveKeyboard
            // 
            this.btnSaveKeyboard.Location = new System.Drawing.Point(51, 222);
            this.btnSaveKeyboard.Name = "btnSaveKeyboard";
            this.btnSaveKeyboard.Size = new System.Drawing.Size(75, 23);
            this.btnSaveKeyboard.TabIndex = 27;
            this.btnSaveKeyboard.Text = "Сохранить";
            this.btnSaveKeyboard.UseVisualStyleBackColor = true;
            this.btnSaveKeyboard.Click += new System.EventHandler(this.btnSaveKeyboard_Click);
            // 
            // gpbKeyboardAdditional
            // 
            this.gpbKeyboardAdditional.Controls.Add(this.label8);
            this.gpbKeyboardAdditional.Controls.Add(this.cmbKeyboardAlarmButtonVoiceMessage);
            this.gpbKeyboardAdditional.Controls.Add(this.label9);
            this.gpbKeyboardAdditional.Controls.Add(this.txtKeyboardAlarmButtonName);
            this.gpbKeyboardAdditional.Controls.Add(this.chbKeyboardReley2);
            this.gpbKeyboardAdditional.Controls.Add(this.chbKeyboardReley1);
            this.gpbKeyboardAdditional.Controls.Add(this.chbKeyboardTransistor);
            this.gpbKeyboardAdditional.Controls.Add(this.chbKeyboardSiren);
            this.gpbKeyboardAdditional.Location = new System.Drawing.Point(27, 88);
            this.gpbKeyboardAdditional.Name = "gpbKeyboardAdditional";
            this.gpbKeyboardAdditional.Size = new System.Drawing.Size(223, 98);
            this.gpbKeyboardAdditional.TabIndex = 26;
            this.gpbKeyboardAdditional.TabStop = false;
            this.gpbKeyboardAdditional.Text = "Тревожная кнопка включает";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(145, 53);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(26, 13);
            this.label8.TabIndex = 32;
            this.label8.Text = "Г.С.";
            // 
            // cmbKeyboardAlarmButtonVoiceMessage
            // 
            this.cmbKeyboardAlarmButtonVoiceMessage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbKeyboardAlarmButtonVoiceMessage.FormattingEnabled = true;
            this.cmbKeyboardAlarmButtonVoiceMessage.Items.AddRange(new object[] {
            "нет",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "23",
            "24",
            "25",
            "26",
            "27",
            "28",
            "29",
            "30",
            "31"});
            this.cmbKeyboardAlarmButtonVoiceMessage.Location = new System.Drawing.Point(113, 69);
            this.cmbKeyboardAlarmButtonVoiceMessage.Name = "cmbKeyboardAlarmButtonVoiceMessage";
            this.cmbKeyboardAlarmButtonVoiceMessage.Size = new System.Drawing.Size(93, 21);
            this.cmbKeyboardAlarmButtonVoiceMessage.TabIndex = 31;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(12, 53);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(92, 13);
            this.label9.TabIndex = 30;
            this.label9.Text = "Название в SMS";
            // 
            // txtKeyboardAlarmButtonName
            // 
            this.txtKeyboardAlarmButtonName.Location = new System.Drawing.Point(6, 69);
            this.txtKeyboardAlarmButtonName.MaxLength = 15;
            this.txtKeyboardAlarmButtonName.Name = "txtKeyboardAlarmButtonName";
            this.txtKeyboardAlarmButtonName.Size = new System.Drawing.Size(100, 20);
            this.txtKeyboardAlarmButtonName.TabIndex = 29;
            // 
            // chbKeyboardReley2
            // 
            this.chbKeyboardReley2.AutoSize = true;
            this.chbKeyboardReley2.Location = new System.Drawing.Point(141, 35);
            this.chbKeyboardReley2.Name = "chbKeyboardReley2";
            this.chbKeyboardReley2.Size = new System.Drawing.Size(60, 17);
            this.chbKeyboardReley2.TabIndex = 24;
            this.chbKeyboardReley2.Text = "Реле 2";
            this.chbKeyboardReley2.UseVisualStyleBackColor = true;
            // 
            // chbKeyboardReley1
            // 
            this.chbKeyboardReley1.AutoSize = true;
            this.chbKeyboardReley1.Location = new System.Drawing.Point(141, 19);
            this.chbKeyboardReley1.Name = "chbKeyboardReley1";
            this.chbKeyboardReley1.Size = new System.Drawing.Size(60, 17);
            this.chbKeyboardReley1.TabIndex = 23;
            this.chbKeyboardReley1.Text = "Реле 1";
            this.chbKeyboardReley1.UseVisualStyleBackColor = true;
            // 
            // chbKeyboardTransistor
            // 
            this.chbKeyboardTransistor.AutoSize = true;
            this.chbKeyboardTransistor.Location = new System.Drawing.Point(6, 35);
            this.chbKeyboardTransistor.Name = "chbKeyboardTransistor";
            this.chbKeyboardTransistor.Size = new System.Drawing.Size(73, 17);
            this.chbKeyboardTransistor.TabIndex = 22;
            this.chbKeyboardTransistor.Text = "Тр.выход";
            this.chbKeyboardTransistor.UseVisualStyleBackColor = true;
            // 
            // chbKeyboardSiren
            // 
            this.chbKeyboardSiren.AutoSize = true;
            this.chbKeyboardSiren.Location = new System.Drawing.Point(6, 19);
            this.chbKeyboardSiren.Name = "chbKeyboardSiren";
            this.chbKeyboardSiren.Size = new System.Drawing.Size(63, 17);
            this.chbKeyboardSiren.TabIndex = 21;
            this.chbKeyboardSiren.Text = "Сирена";
            this.chbKeyboardSiren.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(24, 14);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(59, 13);
            this.label5.TabIndex = 24;
            this.label5.Text = "ИД номер";
            // 
            // txtKeyboardId
            // 
            this.txtKeyboardId.BackColor = System.Drawing.SystemColors.Window;
            this.txtKeyboardId.Location = new System.Drawing.Point(89, 11);
            this.txtKeyboardId.MaxLength = 8;
            this.txtKeyboardId.Name = "txtKeyboardId";
            this.txtKeyboardId.Size = new System.Drawing.Size(117, 20);
            this.txtKeyboardId.TabIndex = 22;
            // 
            // chbIButtonFullGuard
            // 
            this.chbIButtonFullGuard.AutoSize = true;
            this.chbIButtonFullGuard.Location = new System.Drawing.Point(42, 31);
            this.chbIButtonFullGuard.Name = "chbIButtonFullGuard";
            this.chbIButtonFullGuard.Size = new System.Drawing.Size(102, 17);
            this.chbIButtonFullGuard.TabIndex = 30;
            this.chbIButtonFullGuard.Text = "Полная охрана";
            this.chbIButtonFullGuard.UseVisualStyleBackColor = true;
            // 
            // FrmNewOnOffDevice
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(290, 371);
            this.Controls.Add(this.tanNewOnOffDevice);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FrmNewOnOffDevice";
            this.Text = "Устройство постановки";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmNewOnOffDevice_FormClosing);
            this.Load += new System.EventHandler(this.FrmNewOnOffDevice_Load);
            this.tanNewOnOffDevice.ResumeLayout(false);
            this.tabNewBrelok.ResumeLayout(false);
            this.tabNewBrelok.PerformLayout();
            this.gpbBrelokAdditional.ResumeLayout(false);
            this.gpbBrelokAdditional.PerformLayout();
            this.gpbBrelokAlarmButton.ResumeLayout(false);
            this.gpbBrelokAlarmButton.PerformLayout();
            this.tabNewIButton.ResumeLayout(false);
            this.tabNewIButton.PerformLayout();
            this.gpbIButtonAdditional.ResumeLayout(false);
            this.gpbIButtonAdditional.PerformLayout();
            this.gpbIButtonExits.ResumeLayout(false);
            this.gpbIButtonExits.PerformLayout();
            this.tabNewKeyboard.ResumeLayout(false);
            this.tabNewKeyboard.PerformLayout();
            this.gpbKeyboardAdditional.ResumeLayout(false);
            this.gpbKeyboardAdditional.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Matches ProcessForwardedMessage's signature, so that method can pass itself to Invoke.
        /// </summary>
        private delegate void ForwardedMessageDelegate(DeviceModel.FarwardedMessageReceivedEventArgs msg);

        #endregion


        /// <summary>
        /// Matches the four single-string setters, so each can re-invoke itself on the UI thread.
        /// </summary>
        private delegate void StringDelegate(string text); //делегат для методов установки текста

        /// <summary>
        /// Its pages are removed and one is added back by ShowEditForm. Its SelectedTab routes
        /// incoming codes and timer ticks.
        /// </summary>
        private System.Windows.Forms.TabControl tanNewOnOffDevice;
        private System.Windows.Forms.TabPage tabNewBrelok;
        private System.Windows.Forms.TabPage tabNewIButton;
        private System.Windows.Forms.TabPage tabNewKeyboard;
        private System.Windows.Forms.Button btnCancelBrelok;
        private System.Windows.Forms.Button btnSaveBrelok;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Filled in Load, and disabled by ShowEditForm when editing a fob.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbBrelokOwner;
        private System.Windows.Forms.GroupBox gpbBrelokAlarmButton;
        private System.Windows.Forms.GroupBox gpbIButtonExits;
        private System.Windows.Forms.ComboBox cmbIButtonOwner;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox gpbKeyboardAdditional;
        private System.Windows.Forms.CheckBox chbKeyboardReley2;
        private System.Windows.Forms.CheckBox chbKeyboardReley1;
        private System.Windows.Forms.CheckBox chbKeyboardTransistor;
        private System.Windows.Forms.CheckBox chbKeyboardSiren;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// MaxLength 8 matches the length check in btnSaveKeyboard_Click. The constructor makes it
        /// read-only when no slot is free.
        /// </summary>
        private System.Windows.Forms.TextBox txtKeyboardId;
        private System.Windows.Forms.Button btnCancelIButton;
        private System.Windows.Forms.Button btnSaveIButton;
        private System.Windows.Forms.Button btnCancelKeyboard;
        private System.Windows.Forms.Button btnSaveKeyboard;
        private System.Windows.Forms.Button btnSearchBrelok;
        private System.Windows.Forms.Button btnSearchKeyboard;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cmbKeyboardAlarmButtonVoiceMessage;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtKeyboardAlarmButtonName;
        /// <summary>
        /// These controls are public, unlike most others, so code outside the form can read or set
        /// them directly.
        /// </summary>
        public System.Windows.Forms.CheckBox chbIButtonReley2;
        public System.Windows.Forms.CheckBox chbIButtonReley1;
        public System.Windows.Forms.CheckBox chbIButtonTransistor;
        public System.Windows.Forms.CheckBox chbIButtonSiren;
        public System.Windows.Forms.TextBox txtIButtonId;
        /// <summary>
        /// Public, and limited to 8 characters, the width of an "X8" code.
        /// </summary>
        public System.Windows.Forms.TextBox txtBrelokCode;
        public System.Windows.Forms.CheckBox chbBrelokReley2;
        public System.Windows.Forms.CheckBox chbBrelokReley1;
        public System.Windows.Forms.CheckBox chbBrelokTransistor;
        public System.Windows.Forms.CheckBox chbBrelokSiren;
        public System.Windows.Forms.TextBox txtBrelokAlarmButtonName;
        public System.Windows.Forms.ComboBox cmbBrelokAlarmButtonVoiceMessage;
        public System.Windows.Forms.CheckBox chbBrelokAdditional;
        public System.Windows.Forms.CheckBox chbIButtonAdditional;
        public System.Windows.Forms.CheckBox chbKeyboardAdditional;
        private System.Windows.Forms.GroupBox gpbBrelokAdditional;
        public System.Windows.Forms.CheckBox chbBrelokPartGuard;
        public System.Windows.Forms.CheckBox chbBrelokFullGuard;
        private System.Windows.Forms.GroupBox gpbIButtonAdditional;
        public System.Windows.Forms.CheckBox chbIButtonFullGuard;
        /// <summary>
        /// Checked for null in Dispose, because it is only created when the designer adds
        /// components.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

    }
}
