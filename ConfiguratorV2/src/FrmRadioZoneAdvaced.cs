/*
 * Edits one wireless zone in a dialog. The constructor stores the zone and the device model, and
 * Load fills the controls from three sources: the zone's own flags, the model's output settings
 * for that zone, and the model's shared timing settings. OK checks that the zone text is not
 * empty, then writes the controls back into the same zone object and the model, and returns
 * DialogResult.OK. Cancel closes without writing anything. The two CheckedChanged handlers keep
 * the 24-hour and partial-arming options from both being on.
 */
using System;
using System.Windows.Forms;

namespace ConfiguratorV2
{
    public partial class FrmRadioZoneAdvaced : Form
    {
        /// <summary>
        /// A reference to the caller's zone object; btnOk_Click changes it in place, so the caller
        /// sees the edits once the dialog closes with OK.
        /// </summary>
        Encoders.Multizone_HW3.RadioZone CurrentZone = null;
        DeviceModel CurrentModel = null;


        public FrmRadioZoneAdvaced(Encoders.Multizone_HW3.RadioZone currentZone, DeviceModel currentModel, string zoneSMS, bool newZone)
        {
            InitializeComponent();
            CurrentZone = currentZone;
            CurrentModel = currentModel;
            txtZoneSMS.Text = zoneSMS;
            // When true, ShowZoneData keeps the zoneSMS text passed to the constructor instead of
            // replacing it with the zone's stored sms_text.
            NewZone = newZone;
            ToolTipProvider.SubscribeToEvents(this.Controls);
        }

        bool NewZone;
        void ShowZoneData()
        {
            // Id is zero-based, so the label shows it plus one: Id 0 shows "1".
            txtHWId.Text = (CurrentZone.Id+1).ToString();

            chbAlarmDelayIsOn.Checked = CurrentZone.alarm_delay_is_on;  

            // SMS-текст шлейфа
            if (!NewZone)
                {txtZoneSMS.Text = CurrentZone.sms_text;}                   

            chbCall.Checked = CurrentZone.call;
            chbIgnoreTimeIsOn.Checked = CurrentZone.ignore_time_is_on;  
            chbOffGuardMonitor.Checked = CurrentZone.off_guard_monitor;
            chbOnGuardDelayIsOn.Checked = CurrentZone.on_guard_delay_is_on; 
            chbOnGuardMonitor.Checked = CurrentZone.on_guard_monitor;

            // Частичная постановка
            chbParialGuard.Checked = false;
            // Only groups_no 2 checks partial arming. If the zone also has off_guard_monitor set,
            // the box checked earlier is cleared here, because the partial handler unchecks and
            // disables the 24-hour box.
            if (CurrentZone.groups_no==2)
                {chbParialGuard.Checked = true;}                  

            chbShouldBeClosed.Checked = CurrentZone.should_be_closed;
            chbSMS.Checked = CurrentZone.sms;   

            //  Выходы
             var zoneExits = CurrentModel.GetZoneExits((byte)(CurrentZone.Id + 4) );             
             // Exit1 to Exit4 map to siren, relay 1, relay 2 and transistor output, the same order
             // btnOk_Click uses.
             chbSiren.Checked = zoneExits.Exit1;
             chbReley1.Checked = zoneExits.Exit2;
             chbReley2.Checked = zoneExits.Exit3;
             chbTransistor.Checked = zoneExits.Exit4;

             // The delay and ignore times are device-wide values, so they are only shown in labels
             // and never saved from this form.
             Encoders.Multizone_HW3.Others otherSettings = CurrentModel.GetOtherSettings();          
             txtIgnoreTime.Text = otherSettings.ignore_time.ToString();
             txtOnGuardDelayTime.Text = otherSettings.on_guard_delay.ToString();

             txtAlarmDelayTime.Text = otherSettings.alarm_delay.ToString();            


            // голосовое
            this.cmbVoiceMsg.SelectedItem = Encoders.Multizone_HW3.GetVoiceMsgFromByte(CurrentZone.voice_msg);   

        }

        private void FrmRadioZoneAdvaced_Load(object sender, EventArgs e)
        {
            ShowZoneData();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Проверка на длину текста зоны
            if (txtZoneSMS.Text.Length == 0)
            {
                Message.Show(this, "Необходимо ввести название текст тревожного шлейфа");
                return;
            }

            CurrentZone.alarm_delay_is_on = chbAlarmDelayIsOn.Checked;
            CurrentZone.sms_text = txtZoneSMS.Text;
            CurrentZone.call = chbCall.Checked;
            CurrentZone.ignore_time_is_on = chbIgnoreTimeIsOn.Checked;
            CurrentZone.off_guard_monitor = chbOffGuardMonitor.Checked;
            CurrentZone.on_guard_delay_is_on = chbOnGuardDelayIsOn.Checked;
            CurrentZone.on_guard_monitor = chbOnGuardMonitor.Checked;

            // Maps the checkbox back to groups_no: 2 for partial arming, otherwise 1.
            if (chbParialGuard.Checked)
                { CurrentZone.groups_no = 2; }
            else
                { CurrentZone.groups_no = 1; }  

            CurrentZone.should_be_closed = chbShouldBeClosed.Checked;            
            CurrentZone.sms = chbSMS.Checked;
            // With no item selected, Convert.ToString turns null into an empty string.
            CurrentZone.voice_msg = Encoders.Multizone_HW3.GetVoiceMsgFromString(Convert.ToString(cmbVoiceMsg.SelectedItem));

            ZoneExits  zoneExits = new ZoneExits();
            zoneExits.Exit1 = chbSiren.Checked;
            zoneExits.Exit2 = chbReley1.Checked;
            zoneExits.Exit3 = chbReley2.Checked;
            zoneExits.Exit4 = chbTransistor.Checked;
            CurrentModel.SetZoneExits((byte)(CurrentZone.Id + 4), zoneExits);
            //сторжующая должна быть включена                        


            CurrentZone.on_guard_monitor = true; CurrentZone.on_guard = true;
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes without setting DialogResult OK, so the zone and model stay as they were.
            Close();
        }

        private void chbOffGuardMonitor_CheckedChanged(object sender, EventArgs e)
        {
            // Checking 24-hour clears and locks partial arming; unchecking it unlocks partial
            // arming again.
            if (chbOffGuardMonitor.Checked)
            {
                chbParialGuard.Checked = false;
                chbParialGuard.Enabled = false;
            }
            else
            {
                chbParialGuard.Enabled = true;
            }
        }

        private void chbParialGuard_CheckedChanged(object sender, EventArgs e)
        {
            if (chbParialGuard.Checked)
            {
                chbOffGuardMonitor.Checked = false;
                chbOffGuardMonitor.Enabled = false;
            }
            else
            {
                chbOffGuardMonitor.Enabled = true;
            }
        }
    }

}
