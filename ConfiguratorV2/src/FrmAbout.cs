/*
 * Dialog that shows the program version from the running assembly and the firmware version
 * reported by the model passed in; OK or Esc closes it.
 */
using System;
using System.Windows.Forms;

namespace ConfiguratorV2
{
    /// <summary>
    /// Shows the program's version and the panel's firmware version from the model.
    /// </summary>
    public class FrmAbout : Form
    {
        public FrmAbout(DeviceModel currentModel)
        {
            InitializeComponent();

            Version version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            lblProgramVersion.Text = "Версия программы: " + version.Major + "." + version.Minor + "." + version.Build;
            lblDeviceVersion.Text = "Версия ПО устройства: " + currentModel.GetDevSWVersion();
        }

        private void InitializeComponent()
        {
            this.lblProgramVersion = new System.Windows.Forms.Label();
            this.lblDeviceVersion = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblProgramVersion
            // 
            this.lblProgramVersion.AutoSize = true;
            this.lblProgramVersion.Location = new System.Drawing.Point(12, 15);
            this.lblProgramVersion.Name = "lblProgramVersion";
            // 
            // lblDeviceVersion
            // 
            this.lblDeviceVersion.AutoSize = true;
            this.lblDeviceVersion.Location = new System.Drawing.Point(12, 40);
            this.lblDeviceVersion.Name = "lblDeviceVersion";
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(132, 70);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "Ок";
            // 
            // FrmAbout
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnOk;
            this.ClientSize = new System.Drawing.Size(340, 105);
            this.Controls.Add(this.lblProgramVersion);
            this.Controls.Add(this.lblDeviceVersion);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FrmAbout";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "О программе";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblProgramVersion;
        private System.Windows.Forms.Label lblDeviceVersion;
        private System.Windows.Forms.Button btnOk;
    }
}
