/*
 * Shows the model's PIN in a masked box that takes five digits and writes the box text back into
 * the same settings object on OK. Cancel closes the dialog with no change to the model.
 */
using System;
using System.Windows.Forms;

namespace ConfiguratorV2
{
    /// <summary>
    /// Dialog that edits the panel's PIN code (Others.pin_code, 5 digits) in the model. It reaches
    /// the panel with the next write.
    /// </summary>
    public class FrmChangePassword : Form
    {
        /// <summary>
        /// Shared with the caller, so the OK click edits the caller's model in place.
        /// </summary>
        DeviceModel CurrentModel = null;

        public FrmChangePassword(DeviceModel currentModel)
        {
            InitializeComponent();

            CurrentModel = currentModel;
            txtPin.Text = CurrentModel.GetOtherSettings().pin_code;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // pin_code drops the mask's prompt characters itself.
            CurrentModel.GetOtherSettings().pin_code = txtPin.Text;
            Console.WriteLine("FrmChangePassword: pin changed");
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.txtPin = new System.Windows.Forms.MaskedTextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "Пароль (ПИН-код)";
            // 
            // txtPin
            // 
            this.txtPin.Location = new System.Drawing.Point(130, 12);
            this.txtPin.Mask = "00000";
            this.txtPin.Name = "txtPin";
            this.txtPin.Size = new System.Drawing.Size(60, 20);
            this.txtPin.TabIndex = 1;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(13, 50);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "Ок";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(125, 50);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Отмена";
            // 
            // FrmChangePassword
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(212, 85);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtPin);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FrmChangePassword";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Смена пароля";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.MaskedTextBox txtPin;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
    }
}
