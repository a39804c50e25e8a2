using System;
using System.Windows.Forms;
using ComCommunicator;
using static Encoders.Multizone_HW3;

namespace ConfiguratorV2
{
    /// <summary>
    /// Dialog that adds a user: name and phone. It edits the given Owner object directly and turns
    /// it on when both pass the model's checks.
    /// </summary>
    public class FrmUserSimple : Form
    {
        private Owner CurrentOwner = null;
        private DeviceModel CurrentModel = null;
        private Communicator Comm = null;

        private TextBox txtName = new TextBox();
        private TextBox txtPhone = new TextBox();
        private Button btnUserAdvanced = new Button();
        private Button btnOk = new Button();
        private Button btnCancel = new Button();

        public FrmUserSimple(Owner currentOwner, DeviceModel currentModel, Communicator comm)
        {
            CurrentOwner = currentOwner;
            CurrentModel = currentModel;
            Comm = comm;

            Text = "Новый пользователь";
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            ClientSize = new System.Drawing.Size(292, 141);
            AddLabel(this, "Имя", 12, 15);
            AddLabel(this, "Телефон", 12, 41);
            txtName.Name = "txtName";
            txtName.MaxLength = 15;
            txtName.SetBounds(108, 12, 172, 20);
            txtName.Text = CurrentOwner.Name;
            txtPhone.Name = "txtPhone";
            txtPhone.MaxLength = 13;
            txtPhone.SetBounds(108, 38, 172, 20);
            txtPhone.Text = CurrentOwner.Phone;
            btnUserAdvanced.Name = "btnUserAdvanced";
            btnUserAdvanced.Text = "Расширенные настройки";
            btnUserAdvanced.SetBounds(87, 64, 112, 38);
            btnUserAdvanced.Click += btnUserAdvanced_Click;
            btnOk.Name = "btnOk";
            btnOk.Text = "Ок";
            btnOk.SetBounds(13, 106, 75, 23);
            btnOk.Click += btnOk_Click;
            btnCancel.Name = "btnCancel";
            btnCancel.Text = "Отмена";
            btnCancel.SetBounds(205, 106, 75, 23);
            btnCancel.Click += btnCancel_Click;
            Controls.AddRange(new Control[] { txtName, txtPhone, btnUserAdvanced, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;

            ToolTipProvider.SubscribeToEvents(Controls);
        }

        internal static Label AddLabel(Control parent, string text, int x, int y)
        {
            Label lbl = new Label();
            lbl.AutoSize = true;
            lbl.Text = text;
            lbl.Location = new System.Drawing.Point(x, y);
            parent.Controls.Add(lbl);
            return lbl;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Each check shows its own message and keeps the dialog open.
            if (!CurrentModel.CheckUserName(txtName.Text, CurrentOwner.Id)) return;
            if (!CurrentModel.CheckUserPhone(txtPhone.Text, CurrentOwner.Id)) return;

            CurrentOwner.Name = txtName.Text;
            CurrentOwner.Phone = txtPhone.Text;
            CurrentOwner.owner_on = true;
            Console.WriteLine("FrmUserSimple: user " + (CurrentOwner.Id + 1) + " added");
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnUserAdvanced_Click(object sender, EventArgs e)
        {
            // The advanced form gets the typed name and phone; this dialog closes only when that
            // form returns OK.
            FrmUserAdvanced frm = new FrmUserAdvanced(CurrentOwner, CurrentModel, txtName.Text, txtPhone.Text, Comm);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }
    }
}
