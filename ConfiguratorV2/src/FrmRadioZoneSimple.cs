/*
 * Shows a small dialog for naming a wireless zone, and the form edits the passed zone object in
 * place rather than returning a copy. The constructor loads the zone's current SMS text, OK checks
 * it is non-empty and then writes it back with fixed defaults, and Cancel closes without touching
 * the zone. The advanced button opens a fuller dialog with the same zone and the typed text, and
 * closes this form when that dialog returns OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static Encoders.Multizone_HW3;

namespace ConfiguratorV2
{
    public class FrmRadioZoneSimple : Form
    {
        RadioZone CurrentZone = null;
        DeviceModel CurrentModel = null;

        private System.ComponentModel.IContainer components = null;

        public FrmRadioZoneSimple(RadioZone currentZone, DeviceModel currentModel)
        {
            InitializeComponent();

            CurrentModel = currentModel;
            CurrentZone = currentZone;

            txtZoneSMS.Text = CurrentZone.sms_text;
            ToolTipProvider.SubscribeToEvents(Controls);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Only an empty string is rejected, so whitespace-only names pass, and on rejection
            // the form stays open.
            if (txtZoneSMS.Text.Length == 0)
            {
                Message.Show(this, "Необходимо ввсести название тревожного шлейфа");
            }
            else
            {
                CurrentZone.sms_text = txtZoneSMS.Text;
                // The simple dialog always puts the zone on guard in group 1, whatever those
                // fields held before.
                CurrentZone.on_guard = true;
                CurrentZone.groups_no = 1;
                Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnZoneAdvaced_Click(object sender, EventArgs e)
        {
            // Passes the unsaved typed text, so the advanced dialog starts from it; this form
            // itself writes nothing to the zone on this path.
            FrmRadioZoneAdvaced frmRadioZoneAdvaced = new FrmRadioZoneAdvaced(CurrentZone, CurrentModel, txtZoneSMS.Text, true);
            if (frmRadioZoneAdvaced.ShowDialog()==DialogResult.OK)
            {
                Close();
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmRadioZoneSimple));
            this.txtZoneSMS = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnZoneAdvaced = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtZoneSMS
            // 
            this.txtZoneSMS.Location = new System.Drawing.Point(108, 12);
            this.txtZoneSMS.MaxLength = 15;
            this.txtZoneSMS.Name = "txtZoneSMS";
            this.txtZoneSMS.Size = new System.Drawing.Size(172, 20);
            this.txtZoneSMS.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(2, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Название шлейфа";
            // 
            // btnZoneAdvaced
            // 
            this.btnZoneAdvaced.Location = new System.Drawing.Point(87, 51);
            this.btnZoneAdvaced.Name = "btnZoneAdvaced";
            this.btnZoneAdvaced.Size = new System.Drawing.Size(96, 35);
            this.btnZoneAdvaced.TabIndex = 6;
            this.btnZoneAdvaced.Text = "Расширенные настройки";
            this.btnZoneAdvaced.UseVisualStyleBackColor = true;
            this.btnZoneAdvaced.Click += new System.EventHandler(this.btnZoneAdvaced_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(13, 99);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 7;
            this.btnOk.Text = "Ок";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(205, 99);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Отмена";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FrmRadioZoneSimple
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 141);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnZoneAdvaced);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtZoneSMS);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FrmRadioZoneSimple";
            this.Text = "Новая беспроводная зона";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// In the designer code MaxLength is 15, so the zone name can never exceed 15 characters.
        /// </summary>
        private System.Windows.Forms.TextBox txtZoneSMS;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnZoneAdvaced;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
     }
}
