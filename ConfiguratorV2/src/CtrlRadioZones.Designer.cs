namespace ConfiguratorV2
{
    partial class CtrlRadioZones
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chbJammingOn = new System.Windows.Forms.CheckBox();
            this.btnJammingAdvanced = new System.Windows.Forms.Button();
            this.chbTestOn = new System.Windows.Forms.CheckBox();
            this.btnTestAdvanced = new System.Windows.Forms.Button();
            this.chbBatteryOn = new System.Windows.Forms.CheckBox();
            this.btnBatteryAdvanced = new System.Windows.Forms.Button();
            this.chbTamperOn = new System.Windows.Forms.CheckBox();
            this.btnTamperAdvanced = new System.Windows.Forms.Button();
            this.dgvRadioZones = new System.Windows.Forms.DataGridView();
            this.btnAddRadioZone = new System.Windows.Forms.Button();
            this.txtRZoneId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.txtRZoneMessage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnRZoneEdit = new System.Windows.Forms.DataGridViewButtonColumn();
            this.btnRZoneAdvancedSettings = new System.Windows.Forms.DataGridViewButtonColumn();
            this.btnRZoneDelete = new System.Windows.Forms.DataGridViewButtonColumn();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRadioZones)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chbJammingOn);
            this.groupBox1.Controls.Add(this.btnJammingAdvanced);
            this.groupBox1.Controls.Add(this.chbTestOn);
            this.groupBox1.Controls.Add(this.btnTestAdvanced);
            this.groupBox1.Controls.Add(this.chbBatteryOn);
            this.groupBox1.Controls.Add(this.btnBatteryAdvanced);
            this.groupBox1.Controls.Add(this.chbTamperOn);
            this.groupBox1.Controls.Add(this.btnTamperAdvanced);
            this.groupBox1.Location = new System.Drawing.Point(402, 45);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(209, 145);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Контроль сервисных событий";
            // 
            // chbJammingOn
            // 
            this.chbJammingOn.AutoSize = true;
            this.chbJammingOn.Location = new System.Drawing.Point(7, 111);
            this.chbJammingOn.Name = "chbJammingOn";
            this.chbJammingOn.Size = new System.Drawing.Size(75, 17);
            this.chbJammingOn.TabIndex = 7;
            this.chbJammingOn.Text = "Глушение";
            this.chbJammingOn.UseVisualStyleBackColor = true;
            this.chbJammingOn.CheckedChanged += new System.EventHandler(this.chbTamperOn_CheckedChanged);
            // 
            // btnJammingAdvanced
            // 
            this.btnJammingAdvanced.Location = new System.Drawing.Point(88, 107);
            this.btnJammingAdvanced.Name = "btnJammingAdvanced";
            this.btnJammingAdvanced.Size = new System.Drawing.Size(103, 23);
            this.btnJammingAdvanced.TabIndex = 6;
            this.btnJammingAdvanced.Text = "Доп. настройки";
            this.btnJammingAdvanced.UseVisualStyleBackColor = true;
            this.btnJammingAdvanced.Click += new System.EventHandler(this.btnTamperAdvanced_Click);
            // 
            // chbTestOn
            // 
            this.chbTestOn.AutoSize = true;
            this.chbTestOn.Location = new System.Drawing.Point(7, 82);
            this.chbTestOn.Name = "chbTestOn";
            this.chbTestOn.Size = new System.Drawing.Size(50, 17);
            this.chbTestOn.TabIndex = 5;
            this.chbTestOn.Text = "Тест";
            this.chbTestOn.UseVisualStyleBackColor = true;
            this.chbTestOn.CheckedChanged += new System.EventHandler(this.chbTamperOn_CheckedChanged);
            // 
            // btnTestAdvanced
            // 
            this.btnTestAdvanced.Location = new System.Drawing.Point(88, 78);
            this.btnTestAdvanced.Name = "btnTestAdvanced";
            this.btnTestAdvanced.Size = new System.Drawing.Size(103, 23);
            this.btnTestAdvanced.TabIndex = 4;
            this.btnTestAdvanced.Text = "Доп. настройки";
            this.btnTestAdvanced.UseVisualStyleBackColor = true;
            this.btnTestAdvanced.Click += new System.EventHandler(this.btnTamperAdvanced_Click);
            // 
            // chbBatteryOn
            // 
            this.chbBatteryOn.AutoSize = true;
            this.chbBatteryOn.Location = new System.Drawing.Point(6, 54);
            this.chbBatteryOn.Name = "chbBatteryOn";
            this.chbBatteryOn.Size = new System.Drawing.Size(68, 17);
            this.chbBatteryOn.TabIndex = 3;
            this.chbBatteryOn.Text = "Батарея";
            this.chbBatteryOn.UseVisualStyleBackColor = true;
            this.chbBatteryOn.CheckedChanged += new System.EventHandler(this.chbTamperOn_CheckedChanged);
            // 
            // btnBatteryAdvanced
            // 
            this.btnBatteryAdvanced.Location = new System.Drawing.Point(88, 50);
            this.btnBatteryAdvanced.Name = "btnBatteryAdvanced";
            this.btnBatteryAdvanced.Size = new System.Drawing.Size(103, 23);
            this.btnBatteryAdvanced.TabIndex = 2;
            this.btnBatteryAdvanced.Text = "Доп. настройки";
            this.btnBatteryAdvanced.UseVisualStyleBackColor = true;
            this.btnBatteryAdvanced.Click += new System.EventHandler(this.btnTamperAdvanced_Click);
            // 
            // chbTamperOn
            // 
            this.chbTamperOn.AutoSize = true;
            this.chbTamperOn.Location = new System.Drawing.Point(6, 25);
            this.chbTamperOn.Name = "chbTamperOn";
            this.chbTamperOn.Size = new System.Drawing.Size(65, 17);
            this.chbTamperOn.TabIndex = 1;
            this.chbTamperOn.Text = "Тампер";
            this.chbTamperOn.UseVisualStyleBackColor = true;
            this.chbTamperOn.CheckedChanged += new System.EventHandler(this.chbTamperOn_CheckedChanged);
            // 
            // btnTamperAdvanced
            // 
            this.btnTamperAdvanced.Location = new System.Drawing.Point(88, 21);
            this.btnTamperAdvanced.Name = "btnTamperAdvanced";
            this.btnTamperAdvanced.Size = new System.Drawing.Size(103, 23);
            this.btnTamperAdvanced.TabIndex = 0;
            this.btnTamperAdvanced.Text = "Доп. настройки";
            this.btnTamperAdvanced.UseVisualStyleBackColor = true;
            this.btnTamperAdvanced.Click += new System.EventHandler(this.btnTamperAdvanced_Click);
            // 
            // dgvRadioZones
            // 
            this.dgvRadioZones.AllowUserToAddRows = false;
            this.dgvRadioZones.AllowUserToDeleteRows = false;
            this.dgvRadioZones.AllowUserToResizeRows = false;
            this.dgvRadioZones.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvRadioZones.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvRadioZones.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.txtRZoneId,
            this.txtRZoneMessage,
            this.btnRZoneEdit,
            this.btnRZoneAdvancedSettings,
            this.btnRZoneDelete});
            this.dgvRadioZones.GridColor = System.Drawing.SystemColors.ControlText;
            this.dgvRadioZones.Location = new System.Drawing.Point(3, 45);
            this.dgvRadioZones.Name = "dgvRadioZones";
            this.dgvRadioZones.RowHeadersVisible = false;
            this.dgvRadioZones.RowTemplate.Height = 25;
            this.dgvRadioZones.Size = new System.Drawing.Size(381, 338);
            this.dgvRadioZones.TabIndex = 8;
            this.dgvRadioZones.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvRadioZones_CellClick);
            this.dgvRadioZones.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvRadioZones_CellPainting);
            this.dgvRadioZones.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvRadioZones_CellValueChanged);
            // 
            // btnAddRadioZone
            // 
            this.btnAddRadioZone.Image = global::ConfiguratorV2.Properties.Resources.new_window;
            this.btnAddRadioZone.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAddRadioZone.Location = new System.Drawing.Point(3, 3);
            this.btnAddRadioZone.Name = "btnAddRadioZone";
            this.btnAddRadioZone.Size = new System.Drawing.Size(87, 36);
            this.btnAddRadioZone.TabIndex = 7;
            this.btnAddRadioZone.Text = "Добавить";
            this.btnAddRadioZone.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAddRadioZone.UseVisualStyleBackColor = true;
            this.btnAddRadioZone.Click += new System.EventHandler(this.btnAddRadioZone_Click);
            // 
            // txtRZoneId
            // 
            this.txtRZoneId.HeaderText = "Номер";
            this.txtRZoneId.Name = "txtRZoneId";
            this.txtRZoneId.ReadOnly = true;
            // 
            // txtRZoneMessage
            // 
            this.txtRZoneMessage.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.txtRZoneMessage.HeaderText = "Название шлейфа";
            this.txtRZoneMessage.MaxInputLength = 15;
            this.txtRZoneMessage.Name = "txtRZoneMessage";
            // 
            // btnRZoneEdit
            // 
            this.btnRZoneEdit.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.btnRZoneEdit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRZoneEdit.HeaderText = "";
            this.btnRZoneEdit.Name = "btnRZoneEdit";
            this.btnRZoneEdit.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.btnRZoneEdit.Width = 25;
            // 
            // btnRZoneAdvancedSettings
            // 
            this.btnRZoneAdvancedSettings.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.btnRZoneAdvancedSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRZoneAdvancedSettings.HeaderText = "";
            this.btnRZoneAdvancedSettings.Name = "btnRZoneAdvancedSettings";
            this.btnRZoneAdvancedSettings.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.btnRZoneAdvancedSettings.Width = 25;
            // 
            // btnRZoneDelete
            // 
            this.btnRZoneDelete.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.btnRZoneDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRZoneDelete.HeaderText = "";
            this.btnRZoneDelete.Name = "btnRZoneDelete";
            this.btnRZoneDelete.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.btnRZoneDelete.Width = 25;
            // 
            // CtrlRadioZones
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dgvRadioZones);
            this.Controls.Add(this.btnAddRadioZone);
            this.Controls.Add(this.groupBox1);
            this.Name = "CtrlRadioZones";
            this.Size = new System.Drawing.Size(636, 487);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.CtrlRadioZones_Layout);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRadioZones)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox chbJammingOn;
        private System.Windows.Forms.Button btnJammingAdvanced;
        private System.Windows.Forms.CheckBox chbTestOn;
        private System.Windows.Forms.Button btnTestAdvanced;
        private System.Windows.Forms.CheckBox chbBatteryOn;
        private System.Windows.Forms.Button btnBatteryAdvanced;
        private System.Windows.Forms.CheckBox chbTamperOn;
        private System.Windows.Forms.Button btnTamperAdvanced;
        private System.Windows.Forms.DataGridView dgvRadioZones;
        private System.Windows.Forms.Button btnAddRadioZone;
        private System.Windows.Forms.DataGridViewTextBoxColumn txtRZoneId;
        private System.Windows.Forms.DataGridViewTextBoxColumn txtRZoneMessage;
        private System.Windows.Forms.DataGridViewButtonColumn btnRZoneEdit;
        private System.Windows.Forms.DataGridViewButtonColumn btnRZoneAdvancedSettings;
        private System.Windows.Forms.DataGridViewButtonColumn btnRZoneDelete;
    }
}
