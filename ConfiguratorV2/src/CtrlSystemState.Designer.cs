namespace ConfiguratorV2
{
    partial class CtrlSystemState
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnUpdateWZones = new System.Windows.Forms.Button();
            this.dgvWiredZonesState = new System.Windows.Forms.DataGridView();
            this.WZoneId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.WZoneSMSText = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.WZoneState = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnUpdateRSensors = new System.Windows.Forms.Button();
            this.dgvRadioSensorsState = new System.Windows.Forms.DataGridView();
            this.RSensorGlobalId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RSensorZoneId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RSensorZoneSMSText = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RSensorPosInZone = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RSensorName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RSensorCodeCRC16 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RSensorType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RSensorState = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RSensorBattery = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RSensorSignal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnUpdateEnviroment = new System.Windows.Forms.Button();
            this.dgvEnviromentState = new System.Windows.Forms.DataGridView();
            this.txtName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.txtValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dTabSystemState = new DevExpress.XtraTab.XtraTabControl();
            this.tabPageWiredZones = new DevExpress.XtraTab.XtraTabPage();
            this.tabPageRadioZones = new DevExpress.XtraTab.XtraTabPage();
            this.tabPageEnviroment = new DevExpress.XtraTab.XtraTabPage();
            ((System.ComponentModel.ISupportInitialize)(this.dgvWiredZonesState)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRadioSensorsState)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvEnviromentState)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dTabSystemState)).BeginInit();
            this.dTabSystemState.SuspendLayout();
            this.tabPageWiredZones.SuspendLayout();
            this.tabPageRadioZones.SuspendLayout();
            this.tabPageEnviroment.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnUpdateWZones
            // 
            this.btnUpdateWZones.Image = global::ConfiguratorV2.Properties.Resources.quick_restart;
            this.btnUpdateWZones.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnUpdateWZones.Location = new System.Drawing.Point(3, 3);
            this.btnUpdateWZones.Name = "btnUpdateWZones";
            this.btnUpdateWZones.Size = new System.Drawing.Size(87, 36);
            this.btnUpdateWZones.TabIndex = 1;
            this.btnUpdateWZones.Text = "Обновить";
            this.btnUpdateWZones.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnUpdateWZones.UseVisualStyleBackColor = true;
            this.btnUpdateWZones.Click += new System.EventHandler(this.btnUpdateWZones_Click);
            // 
            // dgvWiredZonesState
            // 
            this.dgvWiredZonesState.AllowUserToAddRows = false;
            this.dgvWiredZonesState.AllowUserToDeleteRows = false;
            this.dgvWiredZonesState.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvWiredZonesState.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvWiredZonesState.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.WZoneId,
            this.WZoneSMSText,
            this.WZoneState});
            this.dgvWiredZonesState.Location = new System.Drawing.Point(3, 45);
            this.dgvWiredZonesState.Name = "dgvWiredZonesState";
            this.dgvWiredZonesState.RowHeadersVisible = false;
            this.dgvWiredZonesState.Size = new System.Drawing.Size(306, 97);
            this.dgvWiredZonesState.TabIndex = 0;
            // 
            // WZoneId
            // 
            this.WZoneId.HeaderText = "#";
            this.WZoneId.Name = "WZoneId";
            this.WZoneId.ReadOnly = true;
            // 
            // WZoneSMSText
            // 
            this.WZoneSMSText.HeaderText = "Название";
            this.WZoneSMSText.Name = "WZoneSMSText";
            this.WZoneSMSText.ReadOnly = true;
            // 
            // WZoneState
            // 
            this.WZoneState.HeaderText = "Состояние";
            this.WZoneState.Name = "WZoneState";
            this.WZoneState.ReadOnly = true;
            // 
            // btnUpdateRSensors
            // 
            this.btnUpdateRSensors.Image = global::ConfiguratorV2.Properties.Resources.quick_restart;
            this.btnUpdateRSensors.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnUpdateRSensors.Location = new System.Drawing.Point(3, 2);
            this.btnUpdateRSensors.Name = "btnUpdateRSensors";
            this.btnUpdateRSensors.Size = new System.Drawing.Size(87, 36);
            this.btnUpdateRSensors.TabIndex = 3;
            this.btnUpdateRSensors.Text = "Обновить";
            this.btnUpdateRSensors.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnUpdateRSensors.UseVisualStyleBackColor = true;
            this.btnUpdateRSensors.Click += new System.EventHandler(this.btnUpdateRSensors_Click);
            // 
            // dgvRadioSensorsState
            // 
            this.dgvRadioSensorsState.AllowUserToAddRows = false;
            this.dgvRadioSensorsState.AllowUserToDeleteRows = false;
            this.dgvRadioSensorsState.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvRadioSensorsState.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvRadioSensorsState.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.RSensorGlobalId,
            this.RSensorZoneId,
            this.RSensorZoneSMSText,
            this.RSensorPosInZone,
            this.RSensorName,
            this.RSensorCodeCRC16,
            this.RSensorType,
            this.RSensorState,
            this.RSensorBattery,
            this.RSensorSignal});
            this.dgvRadioSensorsState.Location = new System.Drawing.Point(3, 44);
            this.dgvRadioSensorsState.Name = "dgvRadioSensorsState";
            this.dgvRadioSensorsState.RowHeadersVisible = false;
            this.dgvRadioSensorsState.Size = new System.Drawing.Size(825, 339);
            this.dgvRadioSensorsState.TabIndex = 2;
            // 
            // RSensorGlobalId
            // 
            this.RSensorGlobalId.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.RSensorGlobalId.HeaderText = "#";
            this.RSensorGlobalId.Name = "RSensorGlobalId";
            this.RSensorGlobalId.ReadOnly = true;
            this.RSensorGlobalId.Width = 30;
            // 
            // RSensorZoneId
            // 
            this.RSensorZoneId.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.RSensorZoneId.HeaderText = "Зона";
            this.RSensorZoneId.Name = "RSensorZoneId";
            this.RSensorZoneId.ReadOnly = true;
            this.RSensorZoneId.Width = 50;
            // 
            // RSensorZoneSMSText
            // 
            this.RSensorZoneSMSText.HeaderText = "Имя зоны";
            this.RSensorZoneSMSText.Name = "RSensorZoneSMSText";
            this.RSensorZoneSMSText.ReadOnly = true;
            // 
            // RSensorPosInZone
            // 
            this.RSensorPosInZone.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.RSensorPosInZone.HeaderText = "Позиция в зоне";
            this.RSensorPosInZone.Name = "RSensorPosInZone";
            this.RSensorPosInZone.ReadOnly = true;
            this.RSensorPosInZone.Width = 80;
            // 
            // RSensorName
            // 
            this.RSensorName.HeaderText = "Название";
            this.RSensorName.Name = "RSensorName";
            this.RSensorName.ReadOnly = true;
            // 
            // RSensorCodeCRC16
            // 
            this.RSensorCodeCRC16.HeaderText = "Код";
            this.RSensorCodeCRC16.Name = "RSensorCodeCRC16";
            this.RSensorCodeCRC16.ReadOnly = true;
            // 
            // RSensorType
            // 
            this.RSensorType.HeaderText = "Тип";
            this.RSensorType.Name = "RSensorType";
            this.RSensorType.ReadOnly = true;
            // 
            // RSensorState
            // 
            this.RSensorState.HeaderText = "Состояние";
            this.RSensorState.Name = "RSensorState";
            this.RSensorState.ReadOnly = true;
            // 
            // RSensorBattery
            // 
            this.RSensorBattery.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.RSensorBattery.HeaderText = "Батарея";
            this.RSensorBattery.Name = "RSensorBattery";
            this.RSensorBattery.ReadOnly = true;
            this.RSensorBattery.Width = 60;
            // 
            // RSensorSignal
            // 
            this.RSensorSignal.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.RSensorSignal.HeaderText = "Сигнал";
            this.RSensorSignal.Name = "RSensorSignal";
            this.RSensorSignal.ReadOnly = true;
            this.RSensorSignal.Width = 60;
            // 
            // btnUpdateEnviroment
            // 
            this.btnUpdateEnviroment.Image = global::ConfiguratorV2.Properties.Resources.quick_restart;
            this.btnUpdateEnviroment.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnUpdateEnviroment.Location = new System.Drawing.Point(3, 3);
            this.btnUpdateEnviroment.Name = "btnUpdateEnviroment";
            this.btnUpdateEnviroment.Size = new System.Drawing.Size(87, 36);
            this.btnUpdateEnviroment.TabIndex = 4;
            this.btnUpdateEnviroment.Text = "Обновить";
            this.btnUpdateEnviroment.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnUpdateEnviroment.UseVisualStyleBackColor = true;
            this.btnUpdateEnviroment.Click += new System.EventHandler(this.btnUpdateEnviroment_Click);
            // 
            // dgvEnviromentState
            // 
            this.dgvEnviromentState.AllowUserToAddRows = false;
            this.dgvEnviromentState.AllowUserToDeleteRows = false;
            this.dgvEnviromentState.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvEnviromentState.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvEnviromentState.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.txtName,
            this.txtValue});
            this.dgvEnviromentState.Location = new System.Drawing.Point(3, 45);
            this.dgvEnviromentState.Name = "dgvEnviromentState";
            this.dgvEnviromentState.RowHeadersVisible = false;
            this.dgvEnviromentState.Size = new System.Drawing.Size(206, 204);
            this.dgvEnviromentState.TabIndex = 1;
            // 
            // txtName
            // 
            this.txtName.HeaderText = "Наименование";
            this.txtName.Name = "txtName";
            this.txtName.ReadOnly = true;
            // 
            // txtValue
            // 
            this.txtValue.HeaderText = "Состояние";
            this.txtValue.Name = "txtValue";
            this.txtValue.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "Название";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.HeaderText = "Состоняние";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // dTabSystemState
            // 
            this.dTabSystemState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dTabSystemState.Location = new System.Drawing.Point(0, 0);
            this.dTabSystemState.Name = "dTabSystemState";
            this.dTabSystemState.PaintStyleName = "Standard";
            this.dTabSystemState.SelectedTabPage = this.tabPageWiredZones;
            this.dTabSystemState.Size = new System.Drawing.Size(892, 438);
            this.dTabSystemState.TabIndex = 2;
            this.dTabSystemState.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabPageWiredZones,
            this.tabPageRadioZones,
            this.tabPageEnviroment});
            this.dTabSystemState.Layout += new System.Windows.Forms.LayoutEventHandler(this.tabSystemState_Layout);
            // 
            // tabPageWiredZones
            // 
            this.tabPageWiredZones.Controls.Add(this.btnUpdateWZones);
            this.tabPageWiredZones.Controls.Add(this.dgvWiredZonesState);
            this.tabPageWiredZones.Name = "tabPageWiredZones";
            this.tabPageWiredZones.Size = new System.Drawing.Size(592, 197);
            this.tabPageWiredZones.Text = "Проводные шлейфы";
            // 
            // tabPageRadioZones
            // 
            this.tabPageRadioZones.Controls.Add(this.btnUpdateRSensors);
            this.tabPageRadioZones.Controls.Add(this.dgvRadioSensorsState);
            this.tabPageRadioZones.Name = "tabPageRadioZones";
            this.tabPageRadioZones.Size = new System.Drawing.Size(592, 197);
            this.tabPageRadioZones.Text = "Радиодатчики";
            // 
            // tabPageEnviroment
            // 
            this.tabPageEnviroment.Controls.Add(this.btnUpdateEnviroment);
            this.tabPageEnviroment.Controls.Add(this.dgvEnviromentState);
            this.tabPageEnviroment.Name = "tabPageEnviroment";
            this.tabPageEnviroment.Size = new System.Drawing.Size(888, 414);
            this.tabPageEnviroment.Text = "Окружающая среда";
            // 
            // CtrlSystemState
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dTabSystemState);
            this.Name = "CtrlSystemState";
            this.Size = new System.Drawing.Size(892, 438);
            ((System.ComponentModel.ISupportInitialize)(this.dgvWiredZonesState)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRadioSensorsState)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvEnviromentState)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dTabSystemState)).EndInit();
            this.dTabSystemState.ResumeLayout(false);
            this.tabPageWiredZones.ResumeLayout(false);
            this.tabPageRadioZones.ResumeLayout(false);
            this.tabPageEnviroment.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView dgvWiredZonesState;
        private System.Windows.Forms.DataGridView dgvEnviromentState;
        private System.Windows.Forms.Button btnUpdateWZones;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.Button btnUpdateRSensors;
        private System.Windows.Forms.DataGridView dgvRadioSensorsState;
        private System.Windows.Forms.Button btnUpdateEnviroment;
        private System.Windows.Forms.DataGridViewTextBoxColumn txtName;
        private System.Windows.Forms.DataGridViewTextBoxColumn txtValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn WZoneId;
        private System.Windows.Forms.DataGridViewTextBoxColumn WZoneSMSText;
        private System.Windows.Forms.DataGridViewTextBoxColumn WZoneState;
        private System.Windows.Forms.DataGridViewTextBoxColumn RSensorGlobalId;
        private System.Windows.Forms.DataGridViewTextBoxColumn RSensorZoneId;
        private System.Windows.Forms.DataGridViewTextBoxColumn RSensorZoneSMSText;
        private System.Windows.Forms.DataGridViewTextBoxColumn RSensorPosInZone;
        private System.Windows.Forms.DataGridViewTextBoxColumn RSensorName;
        private System.Windows.Forms.DataGridViewTextBoxColumn RSensorCodeCRC16;
        private System.Windows.Forms.DataGridViewTextBoxColumn RSensorType;
        private System.Windows.Forms.DataGridViewTextBoxColumn RSensorState;
        private System.Windows.Forms.DataGridViewTextBoxColumn RSensorBattery;
        private System.Windows.Forms.DataGridViewTextBoxColumn RSensorSignal;
        private DevExpress.XtraTab.XtraTabControl dTabSystemState;
        private DevExpress.XtraTab.XtraTabPage tabPageWiredZones;
        private DevExpress.XtraTab.XtraTabPage tabPageRadioZones;
        private DevExpress.XtraTab.XtraTabPage tabPageEnviroment;

    }
}
