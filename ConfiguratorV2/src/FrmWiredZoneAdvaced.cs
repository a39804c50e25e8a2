/*
 * Edits one wired zone's advanced settings in a dialog. The constructor stores the zone object and
 * device model, Load copies their values into the controls, and Ok writes the controls back into
 * that same zone object and into the model's exit table. The name and type passed to the
 * constructor stay on screen only for a new zone; for an existing zone, ShowZoneData replaces them
 * with the stored values. Checkbox handlers keep the 24-hour and partial-guard options from both
 * being checked, and the zone-type handler locks "should be closed" for the "Изменение" mode.
 */
using System;
using System.Windows.Forms;

namespace ConfiguratorV2 {
    public partial class FrmWiredZoneAdvaced : Form {
        #region
        /// <summary>
        /// Held by reference, so the assignments in btnOk_Click change the caller's zone object
        /// directly rather than a copy.
        /// </summary>
        Encoders.Multizone_HW3.WiredZone CurrentZone = null;        
        DeviceModel CurrentModel = null;
        /// <summary>
        /// True keeps the constructor's name and type; false lets ShowZoneData load them from
        /// CurrentZone.
        /// </summary>
        bool NewZone = false;
        #endregion

        #region C-tors
        public FrmWiredZoneAdvaced(Encoders.Multizone_HW3.WiredZone currentZone, DeviceModel currentModel, string zoneSMS,object zoneType,bool newZone) {
            InitializeComponent();

            CurrentZone = currentZone;
            CurrentModel = currentModel;
            this.cmbZoneType.SelectedItem = zoneType;
            this.txtZoneSMS.Text = zoneSMS;
            this.NewZone = newZone;
            ToolTipProvider.SubscribeToEvents(this.Controls);
            
        }
        #endregion

        #region Misc Methods
        private void ShowZoneData() {
            if (!NewZone) {
                this.txtZoneSMS.Text = CurrentZone.sms_text;
                this.cmbZoneType.SelectedItem = CurrentZone.ok_value;
            }
            // Id is zero-based while the label is one-based, e.g. Id 0 shows "1".
            this.lblHWId.Text = (CurrentZone.Id + 1).ToString();
            this.chbAlarmDelayIsOn.Checked = CurrentZone.alarm_delay_is_on;
            this.nudFilterTime.Value = CurrentZone.filter_time;
            this.chbCall.Checked = CurrentZone.call;
            this.chbIgnoreTimeIsOn.Checked = CurrentZone.ignore_time_is_on; //переключатель
            this.chbOffGuardMonitor.Checked = CurrentZone.off_guard_monitor;
            this.chbOnGuardDelayIsOn.Checked = CurrentZone.on_guard_delay_is_on; //переключатель задержки поставки на охрану
            this.chbOnGuardMonitor.Checked = CurrentZone.on_guard_monitor;
            this.chbParialGuard.Checked = false;
            if (CurrentZone.groups_no == 2) this.chbParialGuard.Checked = true;
            this.chbShouldBeClosed.Checked = CurrentZone.should_be_closed;
            this.chbSMS.Checked = CurrentZone.sms;            
            this.cmbVoiceMsg.SelectedItem = Encoders.Multizone_HW3.GetVoiceMsgFromByte(CurrentZone.voice_msg);

            // Exits live in the model, keyed by the zone Id as a byte. Exit1 to Exit4 map to
            // siren, relay 1, relay 2 and transistor, and btnOk_Click must use the same mapping.
            ZoneExits zexits = CurrentModel.GetZoneExits((byte) CurrentZone.Id);
            this.chbSiren.Checked = zexits.Exit1;
            this.chbReley1.Checked = zexits.Exit2;
            this.chbReley2.Checked = zexits.Exit3;
            this.chbTransistor.Checked = zexits.Exit4;

            // The three times come from the model's shared settings and are only displayed; this
            // dialog edits only the per-zone on/off flags.
            Encoders.Multizone_HW3.Others otherSettings = CurrentModel.GetOtherSettings();
            this.txtIgnoreTime.Text = otherSettings.ignore_time.ToString();
            this.txtOnGuardDelayTime.Text = otherSettings.on_guard_delay.ToString();
            this.txtAlarmDelayTime.Text = otherSettings.alarm_delay.ToString();
        }
        #endregion

        #region Events        
        private void FrmWiredZoneAdvaced_Load(object sender, EventArgs e) {
            ShowZoneData();            
        }

        private void btnOk_Click(object sender, EventArgs e) {
            // Both checks run before any field is written, so a rejected click leaves the zone
            // untouched.
            if (cmbZoneType.SelectedItem == null) {
                Message.Show(this,"Необходимо выбрать режим работы шлейфа");
                return;
            }
            if (txtZoneSMS.Text.Length == 0) {
                Message.Show(this,"Необходимо ввести название тревожного шлейфа");
                return;
            }
            CurrentZone.alarm_delay_is_on = chbAlarmDelayIsOn.Checked;
            CurrentZone.sms_text = this.txtZoneSMS.Text;
            // The spin editor allows 0 to 100 in units of 10 ms, e.g. 5 stores 50 ms.
            CurrentZone.filter_time = Convert.ToInt16(nudFilterTime.Value);
            CurrentZone.filter_units = "msec*10";
            CurrentZone.call = this.chbCall.Checked;
            CurrentZone.ignore_time_is_on = chbIgnoreTimeIsOn.Checked;
            CurrentZone.off_guard_monitor = this.chbOffGuardMonitor.Checked;
            CurrentZone.on_guard_delay_is_on = chbOnGuardDelayIsOn.Checked;
            CurrentZone.on_guard_monitor = chbOnGuardMonitor.Checked;
            
            if (chbParialGuard.Checked) {
                CurrentZone.groups_no = 2;
            }
            else {
                CurrentZone.groups_no = 1;
            }

            CurrentZone.should_be_closed = this.chbShouldBeClosed.Checked;
            CurrentZone.sms = this.chbSMS.Checked;
            CurrentZone.ok_value = Convert.ToString(cmbZoneType.SelectedItem);
            CurrentZone.voice_msg = Encoders.Multizone_HW3.GetVoiceMsgFromString(Convert.ToString(cmbVoiceMsg.SelectedItem));

            ZoneExits zexits = new ZoneExits();
            zexits.Exit1 = this.chbSiren.Checked;
            zexits.Exit2 = this.chbReley1.Checked;
            zexits.Exit3 = this.chbReley2.Checked;
            zexits.Exit4 = this.chbTransistor.Checked;
            CurrentModel.SetZoneExits((byte) CurrentZone.Id, zexits);

            // Set to true on every accepted Ok, after the assignments above.
            CurrentZone.on_guard = true;
            CurrentZone.on_guard_monitor = true;


            // Tells the caller that the zone and exits were updated.
            DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Nothing has been written before Ok, so closing is enough to discard edits.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e) {            
            this.Close();
        }

        private void cmbZoneType_SelectedValueChanged(object sender, EventArgs e) {

            // Compared by text, so this string must match the combo item added in
            // InitializeComponent.
            if (Convert.ToString(cmbZoneType.SelectedItem) == "Изменение") {
                this.chbShouldBeClosed.Enabled = false;
                this.chbShouldBeClosed.Checked = false;
            }
            else {
                this.chbShouldBeClosed.Enabled = true;
            }
        }

        /// <summary>
        /// Checking 24-hour clears and locks partial guard; unchecking only unlocks it and does not
        /// restore its previous state.
        /// </summary>
        private void chbOffGuardMonitor_CheckedChanged(object sender, EventArgs e) {
            if (chbOffGuardMonitor.Checked) {
                chbParialGuard.Checked = false;
                chbParialGuard.Enabled = false;
            }
            else {
                chbParialGuard.Enabled = true;
            }
        }

        private void chbParialGuard_CheckedChanged(object sender, EventArgs e) {
            if (chbParialGuard.Checked) {
                chbOffGuardMonitor.Checked = false;
                chbOffGuardMonitor.Enabled = false;
            }
            else {
                chbOffGuardMonitor.Enabled = true;
            }
        }
        #endregion
    }
}
