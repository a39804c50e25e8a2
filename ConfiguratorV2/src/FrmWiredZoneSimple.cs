using System;
using System.Windows.Forms;
using static Encoders.Multizone_HW3;

namespace ConfiguratorV2
{
    /// <summary>
    /// Dialog that names a wired zone and picks its type. It edits the given WiredZone object
    /// directly.
    /// </summary>
    public class FrmWiredZoneSimple : Form
    {
        private WiredZone CurrentZone = null;
        private DeviceModel CurrentModel = null;

        private TextBox txtZoneSMS = new TextBox();
        private ComboBox cmbZoneType = new ComboBox();
        private Button btnZoneAdvaced = new Button();
        private Button btnOk = new Button();
        private Button btnCancel = new Button();

        public FrmWiredZoneSimple(WiredZone currentZone, DeviceModel currentModel)
        {
            CurrentZone = currentZone;
            CurrentModel = currentModel;

            Text = "Новая проводная зона";
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            ClientSize = new System.Drawing.Size(292, 141);
            FrmUserSimple.AddLabel(this, "Название шлейфа", 2, 15);
            FrmUserSimple.AddLabel(this, "Тип шлейфа", 2, 41);
            txtZoneSMS.Name = "txtZoneSMS";
            txtZoneSMS.MaxLength = 15;
            txtZoneSMS.SetBounds(108, 12, 172, 20);
            txtZoneSMS.Text = CurrentZone.sms_text;
            cmbZoneType.Name = "cmbZoneType";
            cmbZoneType.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbZoneType.Items.AddRange(new object[] { "Замыкание", "Размыкание", "Изменение" });
            cmbZoneType.SetBounds(108, 38, 172, 21);
            cmbZoneType.SelectedItem = CurrentZone.ok_value;
            btnZoneAdvaced.Name = "btnZoneAdvaced";
            btnZoneAdvaced.Text = "Расширенные настройки";
            btnZoneAdvaced.SetBounds(87, 64, 112, 38);
            btnZoneAdvaced.Click += btnZoneAdvaced_Click;
            btnOk.Name = "btnOk";
            btnOk.Text = "Ок";
            btnOk.SetBounds(13, 106, 75, 23);
            btnOk.Click += btnOk_Click;
            btnCancel.Name = "btnCancel";
            btnCancel.Text = "Отмена";
            btnCancel.SetBounds(205, 106, 75, 23);
            btnCancel.Click += btnCancel_Click;
            Controls.AddRange(new Control[] { txtZoneSMS, cmbZoneType, btnZoneAdvaced, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;

            ToolTipProvider.SubscribeToEvents(Controls);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (txtZoneSMS.Text.Length == 0)
            {
                Message.Show(this, "Необходимо ввести название тревожного шлейфа");
                return;
            }
            if (cmbZoneType.SelectedItem == null)
            {
                Message.Show(this, "Необходимо выбрать режим работы шлейфа");
                return;
            }
            CurrentZone.sms_text = txtZoneSMS.Text;
            CurrentZone.ok_value = Convert.ToString(cmbZoneType.SelectedItem);
            CurrentZone.on_guard = true;
            CurrentZone.groups_no = 1;
            Console.WriteLine("FrmWiredZoneSimple: wired zone " + (CurrentZone.Id + 1) + " added");
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnZoneAdvaced_Click(object sender, EventArgs e)
        {
            // The advanced form gets the typed name and type; this dialog closes only when that
            // form returns OK.
            FrmWiredZoneAdvaced frm = new FrmWiredZoneAdvaced(CurrentZone, CurrentModel, txtZoneSMS.Text, cmbZoneType.SelectedItem, true);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }
    }
}
