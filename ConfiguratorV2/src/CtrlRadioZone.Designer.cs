namespace ConfiguratorV2
{
  partial class CtrlRadioZone
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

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
      Comm.WorkStarted -= new ComCommunicator.Communicator.WorkStartedEventHandler(Comm_WorkStarted);
      SendCommandDisable();
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.dgvRadioSensors = new System.Windows.Forms.DataGridView();
        this.btnAddRadioSensor = new System.Windows.Forms.Button();
        this.txtSensorNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.txtSensorName = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.txtSensorType = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.txtSensorID = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.txtSensorEdit = new System.Windows.Forms.DataGridViewButtonColumn();
        this.txtSensorDelete = new System.Windows.Forms.DataGridViewButtonColumn();
        this.txtSensorGlobalId = new System.Windows.Forms.DataGridViewTextBoxColumn();
        ((System.ComponentModel.ISupportInitialize)(this.dgvRadioSensors)).BeginInit();
        this.SuspendLayout();
        // 
        // dgvRadioSensors
        // 
        this.dgvRadioSensors.AllowUserToAddRows = false;
        this.dgvRadioSensors.AllowUserToDeleteRows = false;
        this.dgvRadioSensors.AllowUserToResizeRows = false;
        this.dgvRadioSensors.BackgroundColor = System.Drawing.SystemColors.Window;
        this.dgvRadioSensors.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.dgvRadioSensors.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.txtSensorNum,
            this.txtSensorName,
            this.txtSensorType,
            this.txtSensorID,
            this.txtSensorEdit,
            this.txtSensorDelete,
            this.txtSensorGlobalId});
        this.dgvRadioSensors.GridColor = System.Drawing.SystemColors.ControlText;
        this.dgvRadioSensors.Location = new System.Drawing.Point(3, 45);
        this.dgvRadioSensors.Name = "dgvRadioSensors";
        this.dgvRadioSensors.RowHeadersVisible = false;
        this.dgvRadioSensors.RowTemplate.Height = 25;
        this.dgvRadioSensors.Size = new System.Drawing.Size(456, 256);
        this.dgvRadioSensors.TabIndex = 10;
        this.dgvRadioSensors.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvRadioSensors_CellClick);
        this.dgvRadioSensors.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvRadioSensors_CellPainting);
        this.dgvRadioSensors.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvRadioSensors_CellValueChanged);
        // 
        // btnAddRadioSensor
        // 
        this.btnAddRadioSensor.Image = global::ConfiguratorV2.Properties.Resources.new_window;
        this.btnAddRadioSensor.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.btnAddRadioSensor.Location = new System.Drawing.Point(3, 3);
        this.btnAddRadioSensor.Name = "btnAddRadioSensor";
        this.btnAddRadioSensor.Size = new System.Drawing.Size(87, 36);
        this.btnAddRadioSensor.TabIndex = 9;
        this.btnAddRadioSensor.Text = "Добавить";
        this.btnAddRadioSensor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        this.btnAddRadioSensor.UseVisualStyleBackColor = true;
        this.btnAddRadioSensor.Click += new System.EventHandler(this.btnAddRadioSensor_Click);
        // 
        // txtSensorNum
        // 
        this.txtSensorNum.HeaderText = "Номер";
        this.txtSensorNum.Name = "txtSensorNum";
        this.txtSensorNum.ReadOnly = true;
        // 
        // txtSensorName
        // 
        this.txtSensorName.HeaderText = "Название датчика";
        this.txtSensorName.MaxInputLength = 15;
        this.txtSensorName.Name = "txtSensorName";
        // 
        // txtSensorType
        // 
        this.txtSensorType.HeaderText = "Тип датчика";
        this.txtSensorType.Name = "txtSensorType";
        this.txtSensorType.ReadOnly = true;
        // 
        // txtSensorID
        // 
        this.txtSensorID.HeaderText = "ID датчика";
        this.txtSensorID.Name = "txtSensorID";
        this.txtSensorID.ReadOnly = true;
        // 
        // txtSensorEdit
        // 
        this.txtSensorEdit.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
        this.txtSensorEdit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.txtSensorEdit.HeaderText = "";
        this.txtSensorEdit.Name = "txtSensorEdit";
        this.txtSensorEdit.Resizable = System.Windows.Forms.DataGridViewTriState.False;
        this.txtSensorEdit.Width = 25;
        // 
        // txtSensorDelete
        // 
        this.txtSensorDelete.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
        this.txtSensorDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.txtSensorDelete.HeaderText = "";
        this.txtSensorDelete.Name = "txtSensorDelete";
        this.txtSensorDelete.Resizable = System.Windows.Forms.DataGridViewTriState.False;
        this.txtSensorDelete.Width = 25;
        // 
        // txtSensorGlobalId
        // 
        this.txtSensorGlobalId.HeaderText = "Sensor global ID";
        this.txtSensorGlobalId.Name = "txtSensorGlobalId";
        this.txtSensorGlobalId.Visible = false;
        // 
        // CtrlRadioZone
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.dgvRadioSensors);
        this.Controls.Add(this.btnAddRadioSensor);
        this.Name = "CtrlRadioZone";
        this.Size = new System.Drawing.Size(648, 329);
        this.Load += new System.EventHandler(this.CtrlRadioZone_Load);
        this.Layout += new System.Windows.Forms.LayoutEventHandler(this.CtrlRadioZone_Layout);
        ((System.ComponentModel.ISupportInitialize)(this.dgvRadioSensors)).EndInit();
        this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.DataGridView dgvRadioSensors;
    private System.Windows.Forms.Button btnAddRadioSensor;
    private System.Windows.Forms.DataGridViewTextBoxColumn txtSensorNum;
    private System.Windows.Forms.DataGridViewTextBoxColumn txtSensorName;
    private System.Windows.Forms.DataGridViewTextBoxColumn txtSensorType;
    private System.Windows.Forms.DataGridViewTextBoxColumn txtSensorID;
    private System.Windows.Forms.DataGridViewButtonColumn txtSensorEdit;
    private System.Windows.Forms.DataGridViewButtonColumn txtSensorDelete;
    private System.Windows.Forms.DataGridViewTextBoxColumn txtSensorGlobalId;
  }
}
