using System;
using System.Reflection;
using System.Windows.Forms;
using ComCommunicator;
using static Encoders.Multizone_HW3;

namespace ConfiguratorV2
{
    /// <summary>
    /// Dialog with a user's name, phone, rights, notifications, key fob and iButton. Nothing is
    /// written to the owner or the model until OK.
    /// </summary>
    public class FrmUserAdvanced : Form
    {
        // The Owner's bool fields shown in the rights list, with their texts.
        private static readonly string[,] Rights = {
            { "call", "Звонки" }, { "sms", "SMS" },
            { "zone_1", "Проводная зона 1" }, { "zone_2", "Проводная зона 2" },
            { "zone_3", "Проводная зона 3" }, { "zone_4", "Проводная зона 4" },
            { "ext_ADC_1", "Аналоговый вход" },
            { "w_zone_1", "Беспроводная зона 1" }, { "w_zone_2", "Беспроводная зона 2" },
            { "w_zone_3", "Беспроводная зона 3" }, { "w_zone_4", "Беспроводная зона 4" },
            { "w_zone_5", "Беспроводная зона 5" }, { "w_zone_6", "Беспроводная зона 6" },
            { "w_zone_7", "Беспроводная зона 7" }, { "w_zone_8", "Беспроводная зона 8" },
            { "w_zone_9", "Беспроводная зона 9" }, { "w_zone_10", "Беспроводная зона 10" },
            { "w_zone_11", "Беспроводная зона 11" }, { "w_zone_12", "Беспроводная зона 12" },
            { "turn_alarm_on", "Включение тревоги" }, { "turn_alarm_off", "Выключение тревоги" },
            { "set_system", "Настройка системы" }, { "auto_answer", "Автоответ" },
            { "on_off_guard", "Постановка/снятие с охраны" },
            { "exit_1", "Выход " + DeviceModel.GetExitName(0) }, { "exit_2", "Выход " + DeviceModel.GetExitName(1) },
            { "exit_3", "Выход " + DeviceModel.GetExitName(2) }, { "exit_4", "Выход " + DeviceModel.GetExitName(3) },
            { "low_sig", "Низкий уровень сигнала" }, { "no_sig", "Нет сигнала" },
            { "temp", "Температура" }, { "power", "Питание" }, { "alarm_button", "Тревожная кнопка" },
            { "s_tamper", "Тампер датчиков" }, { "s_battery", "Батарея датчиков" },
            { "s_test", "Тест датчиков" }, { "s_jamming", "Глушение" } };

        private Owner CurrentOwner = null;
        private DeviceModel CurrentModel = null;
        private Communicator Comm = null;
        // The fob and iButton edited here; they go into the model on OK.
        private BrelokCode OwnerBrelok = null;
        private IButton OwnerButton = null;

        private TextBox txtName = new TextBox();
        private TextBox txtPhone = new TextBox();
        private CheckedListBox clbRights = new CheckedListBox();
        private CheckedListBox clbCallNotiffs = new CheckedListBox();
        private CheckedListBox clbSmsNotiffs = new CheckedListBox();
        private NumericUpDown nudGroups = new NumericUpDown();
        private Button btnBrelok = new Button();
        private Button btnIButton = new Button();
        private Button btnOk = new Button();
        private Button btnCancel = new Button();

        public FrmUserAdvanced(Owner currentOwner, DeviceModel currentModel, string name, string phone, Communicator comm)
        {
            CurrentOwner = currentOwner;
            CurrentModel = currentModel;
            Comm = comm;
            OwnerBrelok = CurrentModel.GetBrelokById((byte)CurrentOwner.Id);
            OwnerButton = CurrentModel.GetIButtonById((byte)CurrentOwner.Id);

            Text = "Пользователь " + (CurrentOwner.Id + 1).ToString();
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            ClientSize = new System.Drawing.Size(600, 420);

            FrmUserSimple.AddLabel(this, "Имя", 12, 15);
            FrmUserSimple.AddLabel(this, "Телефон", 12, 41);
            FrmUserSimple.AddLabel(this, "Права и события", 12, 70);
            FrmUserSimple.AddLabel(this, "Звонок хозяевам", 300, 70);
            FrmUserSimple.AddLabel(this, "SMS хозяевам", 450, 70);
            FrmUserSimple.AddLabel(this, "Группы", 300, 260);
            txtName.Name = "txtName";
            txtName.MaxLength = 15;
            txtName.SetBounds(108, 12, 172, 20);
            txtName.Text = name;
            txtPhone.Name = "txtPhone";
            txtPhone.MaxLength = 13;
            txtPhone.SetBounds(108, 38, 172, 20);
            txtPhone.Text = phone;
            clbRights.Name = "clbRights";
            clbRights.CheckOnClick = true;
            clbRights.SetBounds(12, 88, 270, 290);
            for (int i = 0; i < Rights.GetLength(0); i++)
            {
                clbRights.Items.Add(Rights[i, 1], (bool)GetRightField(i).GetValue(CurrentOwner));
            }
            // The masks hold one bit per owner, bit 0 for owner 1.
            clbCallNotiffs.Name = "clbCallNotiffs";
            clbSmsNotiffs.Name = "clbSmsNotiffs";
            clbCallNotiffs.CheckOnClick = true;
            clbSmsNotiffs.CheckOnClick = true;
            clbCallNotiffs.SetBounds(300, 88, 140, 160);
            clbSmsNotiffs.SetBounds(450, 88, 140, 160);
            for (int j = 0; j < 10; j++)
            {
                string ownerText = (j + 1).ToString() + ". " + CurrentModel.GetOwnerNameById((byte)j);
                clbCallNotiffs.Items.Add(ownerText, (CurrentOwner.call_notiffs & (1 << j)) != 0);
                clbSmsNotiffs.Items.Add(ownerText, (CurrentOwner.sms_notiffs & (1 << j)) != 0);
            }
            nudGroups.Name = "nudGroups";
            nudGroups.Maximum = 255;
            nudGroups.SetBounds(350, 258, 60, 20);
            nudGroups.Value = CurrentOwner.groups_no;
            btnBrelok.Name = "btnBrelok";
            btnBrelok.Text = "Брелок...";
            btnBrelok.SetBounds(300, 300, 140, 30);
            btnBrelok.Click += btnBrelok_Click;
            btnIButton.Name = "btnIButton";
            btnIButton.Text = "iButton...";
            btnIButton.SetBounds(450, 300, 140, 30);
            btnIButton.Click += btnIButton_Click;
            btnOk.Name = "btnOk";
            btnOk.Text = "Ок";
            btnOk.SetBounds(300, 385, 75, 23);
            btnOk.Click += btnOk_Click;
            btnCancel.Name = "btnCancel";
            btnCancel.Text = "Отмена";
            btnCancel.SetBounds(515, 385, 75, 23);
            btnCancel.Click += btnCancel_Click;
            Controls.AddRange(new Control[] { txtName, txtPhone, clbRights, clbCallNotiffs, clbSmsNotiffs,
                nudGroups, btnBrelok, btnIButton, btnOk, btnCancel });
            CancelButton = btnCancel;

            ToolTipProvider.SubscribeToEvents(Controls);
        }

        private static FieldInfo GetRightField(int index)
        {
            return typeof(Owner).GetField(Rights[index, 0]);
        }

        private void btnBrelok_Click(object sender, EventArgs e)
        {
            FrmNewOnOffDevice frm = new FrmNewOnOffDevice(CurrentModel, OnOffDeviceCalledFrom.UserProperties,
                EditDeviceType.Brelok, (byte)CurrentOwner.Id, Comm, OwnerBrelok, null);
            if (frm.ShowDialog() == DialogResult.OK) OwnerBrelok = frm.ResultBrelok;
            frm.Dispose();
        }

        private void btnIButton_Click(object sender, EventArgs e)
        {
            FrmNewOnOffDevice frm = new FrmNewOnOffDevice(CurrentModel, OnOffDeviceCalledFrom.UserProperties,
                EditDeviceType.Button, (byte)CurrentOwner.Id, Comm, null, OwnerButton);
            if (frm.ShowDialog() == DialogResult.OK) OwnerButton = frm.ResultButton;
            frm.Dispose();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (!CurrentModel.CheckUserName(txtName.Text, CurrentOwner.Id)) return;
            if (!CurrentModel.CheckUserPhone(txtPhone.Text, CurrentOwner.Id)) return;

            CurrentOwner.Name = txtName.Text;
            CurrentOwner.Phone = txtPhone.Text;
            CurrentOwner.owner_on = true;
            for (int i = 0; i < Rights.GetLength(0); i++)
            {
                GetRightField(i).SetValue(CurrentOwner, clbRights.GetItemChecked(i));
            }
            CurrentOwner.call_notiffs = 0;
            CurrentOwner.sms_notiffs = 0;
            for (int j = 0; j < 10; j++)
            {
                if (clbCallNotiffs.GetItemChecked(j)) CurrentOwner.call_notiffs |= 1 << j;
                if (clbSmsNotiffs.GetItemChecked(j)) CurrentOwner.sms_notiffs |= 1 << j;
            }
            // Under Mono a single typed digit can miss Value, so the shown text is taken when it parses.
            decimal groups;
            if (decimal.TryParse(nudGroups.Text, out groups)) nudGroups.Value = Math.Max(nudGroups.Minimum, Math.Min(nudGroups.Maximum, groups));
            CurrentOwner.groups_no = (byte)nudGroups.Value;
            CurrentModel.Breloks[CurrentOwner.Id] = OwnerBrelok;
            CurrentModel.Buttons[CurrentOwner.Id] = OwnerButton;
            Console.WriteLine("FrmUserAdvanced: user " + (CurrentOwner.Id + 1) + " saved");

            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
