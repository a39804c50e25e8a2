/*
 * Fills an editable list with the system's serial port names and preselects the last saved port.
 * On OK it saves the trimmed entry to the user settings; Cancel leaves the saved port as it was.
 */
using System;
using System.Windows.Forms;
using ComCommunicator;

namespace ConfiguratorV2
{
    /// <summary>
    /// Dialog that chooses the serial port. The choice is stored in the user setting LastPortUsed,
    /// which MainForm reads again on every connect.
    /// </summary>
    public class FrmConnectionSettings : Form
    {
        public string PortName
        {
            // Trimmed so that spaces typed around a name are not stored as part of it.
            get { return cmbPorts.Text.Trim(); }
        }

        public FrmConnectionSettings()
        {
            InitializeComponent();

            foreach (string port in Communicator.GetPortNames())
            {
                cmbPorts.Items.Add(port);
            }
            // The list is editable, so a port the system does not list can be typed in.
            cmbPorts.Text = Properties.Settings.Default.LastPortUsed;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            Properties.Settings.Default.LastPortUsed = PortName;
            // Save writes the user-scoped value to disk so it is still there on the next start;
            // without it the choice lasts only for this run.
            Properties.Settings.Default.Save();
            Console.WriteLine("FrmConnectionSettings: port " + PortName);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.cmbPorts = new System.Windows.Forms.ComboBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "Порт";
            // 
            // cmbPorts
            // 
            this.cmbPorts.Location = new System.Drawing.Point(60, 12);
            this.cmbPorts.Name = "cmbPorts";
            this.cmbPorts.Size = new System.Drawing.Size(220, 21);
            this.cmbPorts.TabIndex = 1;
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
            this.btnCancel.Location = new System.Drawing.Point(205, 50);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Отмена";
            // 
            // FrmConnectionSettings
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(292, 85);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmbPorts);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FrmConnectionSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Настройка подключения";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbPorts;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
    }
}
