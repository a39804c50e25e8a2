namespace ConfiguratorV2
{
    partial class CtrlWiredZones
    {
        private System.Windows.Forms.DataGridView dgvWiredZones;
        private System.Windows.Forms.Button btnAddWiredZone;
        private System.Windows.Forms.DataGridViewTextBoxColumn txtZoneId;
        private System.Windows.Forms.DataGridViewComboBoxColumn cmbZoneType;
        private System.Windows.Forms.DataGridViewTextBoxColumn txtZoneMessage;
        private System.Windows.Forms.DataGridViewButtonColumn btnZoneEdit;
        private System.Windows.Forms.DataGridViewButtonColumn btnZoneAdvancedSettings;
        private System.Windows.Forms.DataGridViewButtonColumn btnZoneDelete;

        private void InitializeComponent()
        {
            this.dgvWiredZones = new System.Windows.Forms.DataGridView();
            this.btnAddWiredZone = new System.Windows.Forms.Button();
            this.txtZoneId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmbZoneType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.txtZoneMessage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnZoneEdit = new System.Windows.Forms.DataGridViewButtonColumn();
            this.btnZoneAdvancedSettings = new System.Windows.Forms.DataGridViewButtonColumn();
            this.btnZoneDelete = new System.Windows.Forms.DataGridViewButtonColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvWiredZones)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvWiredZones
            // 
            this.dgvWiredZones.AllowUserToAddRows = false;
            this.dgvWiredZones.AllowUserToDeleteRows = false;
            this.dgvWiredZones.AllowUserToResizeRows = false;
            this.dgvWiredZones.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvWiredZones.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvWiredZones.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.txtZoneId,
            this.cmbZoneType,
            this.txtZoneMessage,
            this.btnZoneEdit,
            this.btnZoneAdvancedSettings,
            this.btnZoneDelete});
            this.dgvWiredZones.GridColor = System.Drawing.SystemColors.ControlText;
            this.dgvWiredZones.Location = new System.Drawing.Point(3, 45);
            this.dgvWiredZones.Name = "dgvWiredZones";
            this.dgvWiredZones.RowHeadersVisible = false;
            this.dgvWiredZones.RowTemplate.Height = 25;
            this.dgvWiredZones.Size = new System.Drawing.Size(481, 97);
            this.dgvWiredZones.TabIndex = 6;
            this.dgvWiredZones.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvWiredZones_CellClick);
            this.dgvWiredZones.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvWiredZones_CellPainting);
            this.dgvWiredZones.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvWiredZones_CellValueChanged);
            // 
            // btnAddWiredZone
            // 
            this.btnAddWiredZone.Image = global::ConfiguratorV2.Properties.Resources.new_window;
            this.btnAddWiredZone.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAddWiredZone.Location = new System.Drawing.Point(3, 3);
            this.btnAddWiredZone.Name = "btnAddWiredZone";
            this.btnAddWiredZone.Size = new System.Drawing.Size(87, 36);
            this.btnAddWiredZone.TabIndex = 5;
            this.btnAddWiredZone.Text = "Добавить";
            this.btnAddWiredZone.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAddWiredZone.UseVisualStyleBackColor = true;
            this.btnAddWiredZone.Click += new System.EventHandler(this.btnAddWiredZone_Click);
            // 
            // txtZoneId
            // 
            this.txtZoneId.HeaderText = "Номер";
            this.txtZoneId.Name = "txtZoneId";
            this.txtZoneId.ReadOnly = true;
            // 
            // cmbZoneType
            // 
            this.cmbZoneType.HeaderText = "Тип шлейфа";
            this.cmbZoneType.Items.AddRange(new object[] {
            "Замыкание",
            "Размыкание",
            "Изменение"});
            this.cmbZoneType.Name = "cmbZoneType";
            // 
            // txtZoneMessage
            // 
            this.txtZoneMessage.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.txtZoneMessage.HeaderText = "Название шлейфа";
            this.txtZoneMessage.MaxInputLength = 15;
            this.txtZoneMessage.Name = "txtZoneMessage";
            // 
            // btnZoneEdit
            // 
            this.btnZoneEdit.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.btnZoneEdit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnZoneEdit.HeaderText = "";
            this.btnZoneEdit.Name = "btnZoneEdit";
            this.btnZoneEdit.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.btnZoneEdit.Width = 25;
            // 
            // btnZoneAdvancedSettings
            // 
            this.btnZoneAdvancedSettings.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.btnZoneAdvancedSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnZoneAdvancedSettings.HeaderText = "";
            this.btnZoneAdvancedSettings.Name = "btnZoneAdvancedSettings";
            this.btnZoneAdvancedSettings.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.btnZoneAdvancedSettings.Width = 25;
            // 
            // btnZoneDelete
            // 
            this.btnZoneDelete.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.btnZoneDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnZoneDelete.HeaderText = "";
            this.btnZoneDelete.Name = "btnZoneDelete";
            this.btnZoneDelete.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.btnZoneDelete.Width = 25;
            // 
            // CtrlWiredZones
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dgvWiredZones);
            this.Controls.Add(this.btnAddWiredZone);
            this.Name = "CtrlWiredZones";
            this.Size = new System.Drawing.Size(745, 263);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.CtrlWiredZones_Layout);
            ((System.ComponentModel.ISupportInitialize)(this.dgvWiredZones)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
