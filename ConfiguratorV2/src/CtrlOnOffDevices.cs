/*
 * Shows the arm and disarm devices held by a DeviceModel in a grid, and lets the user add, edit or
 * delete them. ShowOnOffDevices refills every row from the model. It runs on each Layout event and
 * again after each add, edit or delete. Adding and editing both open FrmNewOnOffDevice modally
 * with the shared model and Communicator. They differ in the caller tag, the allowed device type
 * and the id passed. Deleting picks the model's delete method by the DevType text and passes the
 * hidden internal id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using SWLoader;
using static Encoders.Multizone_HW3;
using ComCommunicator;

namespace ConfiguratorV2
{
    /// <summary>
    /// Panel listing the devices that arm and disarm the system. The grid is always rebuilt from
    /// the model after any change, never edited in place.
    /// </summary>
    public class CtrlOnOffDevices : UserControl
    {
        private IContainer components = null;
        /// <summary>
        /// Read to fill the grid, changed by the delete calls, and handed to each
        /// FrmNewOnOffDevice.
        /// </summary>
        DeviceModel CurrentModel = null;
        /// <summary>
        /// This control does not use it; it is only passed on to FrmNewOnOffDevice.
        /// </summary>
        Communicator Comm = null;

        public CtrlOnOffDevices(DeviceModel currentModel, Communicator comm )
        {
            InitializeComponent();
            CurrentModel = currentModel;
            Comm = comm;
            // Runs after InitializeComponent so that the button and grid already exist in
            // Controls.
            ToolTipProvider.SubscribeToEvents(Controls);
        }

        /// <summary>
        /// Clears and refills the grid from the model's table. That table must supply the DevType,
        /// DevOwner, DevGlobalId, DevInternalId and DevOwnerId columns.
        /// </summary>
        private void ShowOnOffDevices()
        {
            dgvOnOffDevices.Rows.Clear();
            // Each call fetches a fresh table. Each DataRow becomes one grid row, with each column
            // copied into the cell of the same name with a txt prefix.
            DataTable dtOnOffDevices = CurrentModel.GetDeviceOnOffDevices();
            foreach (DataRow drOnOffDevices in dtOnOffDevices.Rows)
            {
                // Rows.Add() returns the index of the new empty row, which is then filled cell by
                // cell by name.
                int R = dgvOnOffDevices.Rows.Add();
                DataGridViewRow Row = dgvOnOffDevices.Rows[R];
                Row.Cells["txtDevType"].Value = drOnOffDevices["DevType"];
                Row.Cells["txtDevOwner"].Value = drOnOffDevices["DevOwner"];
                Row.Cells["txtDevGlobalId"].Value = drOnOffDevices["DevGlobalId"];
                Row.Cells["txtDevInternalId"].Value = drOnOffDevices["DevInternalId"];
                Row.Cells["txtDevOwnerId"].Value = drOnOffDevices["DevOwnerId"];

                // The designer leaves txtDevGlobalId and txtDevOwnerId editable, so each cell is
                // locked here to keep the whole grid read-only.
                Row.Cells["txtDevType"].ReadOnly = true;
                Row.Cells["txtDevOwner"].ReadOnly = true;
                Row.Cells["txtDevGlobalId"].ReadOnly = true;
                Row.Cells["txtDevInternalId"].ReadOnly = true;
                Row.Cells["txtDevOwnerId"].ReadOnly = true;
            }
        }

        /// <summary>
        /// Runs on every layout pass, so a resize also reloads the list from the model.
        /// </summary>
        private void CtrlOnOffDevices_Layout(object sender, LayoutEventArgs e)
        {
            ShowOnOffDevices();
        }

        private void btnAddOnOffDevice_Click(object sender, EventArgs e)
        {
            // The id argument is a fixed 255 here, while the edit path passes the selected row's
            // internal id.
            FrmNewOnOffDevice frmNewOnOffDevice = new FrmNewOnOffDevice(CurrentModel, OnOffDeviceCalledFrom.BtnNewOnOffDevice,
                EditDeviceType.All, 255, Comm, null, null);
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed
            // explicitly before the grid is refreshed.
            frmNewOnOffDevice.ShowDialog();
            frmNewOnOffDevice.Dispose();
            ShowOnOffDevices();
        }

        private void dgvOnOffDevices_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // A RowIndex of -1 is the header row, which has no device behind it.
            if (e.RowIndex < 0) return;
            // The column name tells which button was clicked. Clicks on text columns match neither
            // check below and do nothing.
            string cellName = Convert.ToString(dgvOnOffDevices.Columns[e.ColumnIndex].Name);
            // Convert.ToInt16 gives 0 for a null cell. The later byte cast keeps only the low 8
            // bits, so ids are expected to lie within 0–255.
            int devInternalId = Convert.ToInt16(dgvOnOffDevices.Rows[e.RowIndex].Cells["txtDevInternalId"].Value);
            int devOwnerId = Convert.ToInt16(dgvOnOffDevices.Rows[e.RowIndex].Cells["txtDevOwnerId"].Value);
            // A null cell gives an empty string, which matches none of the types below.
            string devType=Convert.ToString(dgvOnOffDevices.Rows[e.RowIndex].Cells["txtDevType"].Value);

            // devType is matched against the exact display text the model puts in DevType. An
            // unmatched type deletes nothing and only shows a message.
            if (cellName == "btnDevDelete")
            {
                if (devType == "Брелок")
                {
                    // The cast wraps larger ids. For example, an internal id of 260 becomes
                    // (byte)4, and device 4 would be deleted.
                    CurrentModel.DeleteBrelok((byte)devInternalId);
                }
                else if (devType == "IButton")
                {
                    CurrentModel.DeleteButton((byte)devInternalId);
                }
                else if (devType == "Клавиатура")
                {
                    CurrentModel.DeleteKeyboard((byte)devInternalId);
                }
                else
                {
                    Message.Show(this, "Неизвестный devType = " + devType);
                }
                // Runs even when the type was unknown and nothing was removed.
                ShowOnOffDevices();
            }

            if (cellName == "btnDevEdit")
            {
                // An unrecognised type opens the editor with every device type allowed.
                EditDeviceType deviceType = EditDeviceType.All;
                if (devType == "Брелок")
                {
                    deviceType = EditDeviceType.Brelok;
                }
                else if (devType == "IButton")
                {
                    deviceType = EditDeviceType.Button;
                }
                else if (devType == "Клавиатура")
                {
                    deviceType = EditDeviceType.Keyboard;
                }
                else
                {
                    deviceType = EditDeviceType.All;
                }
                // Passes the grid caller tag, the matched type and the row's internal id instead
                // of the add button's 255.
                FrmNewOnOffDevice frmNewOnOffDevice = new FrmNewOnOffDevice(CurrentModel, OnOffDeviceCalledFrom.GridOnOffDevices,
                    deviceType, (byte)devInternalId, Comm, null, null);
                
                frmNewOnOffDevice.ShowDialog();
                frmNewOnOffDevice.Dispose();
                ShowOnOffDevices();
            }
        }

        private void dgvOnOffDevices_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Header cells keep default painting. Button cells are drawn by ButtonPainter, keyed
            // by column name.
            if (e.RowIndex == -1)
                return;
            // Only the edit and delete button columns are handed to ButtonPainter. Text cells are
            // left to the grid.
            if (dgvOnOffDevices.Columns[e.ColumnIndex].CellType == typeof(DataGridViewButtonCell))
            {
                string BtnName = dgvOnOffDevices.Columns[e.ColumnIndex].Name;
                ButtonPainter.DrawImage((DataGridViewButtonCell)dgvOnOffDevices.Rows[e.RowIndex].Cells[e.ColumnIndex], e, BtnName);
            }
        }

        /// <summary>
        /// base.Dispose also disposes the button and grid as child controls. components covers only
        /// designer components that are not controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the Add button and a grid with three visible text columns, two 25-pixel button
        /// columns and two hidden id columns read by CellClick. The Layout handler is attached
        /// last, so every later layout pass reloads the grid.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnAddOnOffDevice = new System.Windows.Forms.Button();
            this.dgvOnOffDevices = new System.Windows.Forms.DataGridView();
            this.txtDevType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.txtDevOwner = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.txtDevGlobalId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnDevEdit = new System.Windows.Forms.DataGridViewButtonColumn();
            this.btnDevDelete = new System.Windows.Forms.DataGridViewButtonColumn();
            this.txtDevInternalId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.txtDevOwnerId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvOnOffDevices)).BeginInit();
            this.SuspendLayout();
            // 
            // btnAddOnOffDevice
            // 
            this.btnAddOnOffDevice.Image = global::ConfiguratorV2.Properties.Resources.new_window;
            this.btnAddOnOffDevice.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAddOnOffDevice.Location = new System.Drawing.Point(3, 3);
            this.btnAddOnOffDevice.Name = "btnAddOnOffDevice";
            this.btnAddOnOffDevice.Size = new System.Drawing.Size(87, 36);
            this.btnAddOnOffDevice.TabIndex = 2;
            this.btnAddOnOffDevice.Text = "Добавить";
            this.btnAddOnOffDevice.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAddOnOffDevice.UseVisualStyleBackColor = true;
            this.btnAddOnOffDevice.Click += new System.EventHandler(this.btnAddOnOffDevice_Click);
            // 
            // dgvOnOffDevices
            // 
            this.dgvOnOffDevices.AllowUserToAddRows = false;
            this.dgvOnOffDevices.AllowUserToDeleteRows = false;
            this.dgvOnOffDevices.AllowUserToResizeRows = false;
            this.dgvOnOffDevices.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvOnOffDevices.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvOnOffDevices.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.txtDevType,
            this.txtDevOwner,
            this.txtDevGlobalId,
            this.btnDevEdit,
            this.btnDevDelete,
            this.txtDevInternalId,
            this.txtDevOwnerId});
            this.dgvOnOffDevices.GridColor = System.Drawing.SystemColors.ControlText;
            this.dgvOnOffDevices.Location = new System.Drawing.Point(3, 45);
            this.dgvOnOffDevices.Name = "dgvOnOffDevices";
            this.dgvOnOffDevices.RowHeadersVisible = false;
            this.dgvOnOffDevices.RowTemplate.Height = 25;
            this.dgvOnOffDevices.Size = new System.Drawing.Size(377, 280);
            this.dgvOnOffDevices.TabIndex = 9;
            this.dgvOnOffDevices.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvOnOffDevices_CellClick);
            this.dgvOnOffDevices.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvOnOffDevices_CellPainting);
            // 
            // txtDevType
            // 
            this.txtDevType.HeaderText = "Тип устройства";
            this.txtDevType.Name = "txtDevType";
            this.txtDevType.ReadOnly = true;
            // 
            // txtDevOwner
            // 
            this.txtDevOwner.HeaderText = "Хозяин";
            this.txtDevOwner.Name = "txtDevOwner";
            this.txtDevOwner.ReadOnly = true;
            // 
            // txtDevGlobalId
            // 
            this.txtDevGlobalId.HeaderText = "Код";
            this.txtDevGlobalId.Name = "txtDevGlobalId";
            // 
            // btnDevEdit
            // 
            this.btnDevEdit.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.btnDevEdit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDevEdit.HeaderText = "";
            this.btnDevEdit.Name = "btnDevEdit";
            this.btnDevEdit.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.btnDevEdit.Width = 25;
            // 
            // btnDevDelete
            // 
            this.btnDevDelete.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.btnDevDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDevDelete.HeaderText = "";
            this.btnDevDelete.Name = "btnDevDelete";
            this.btnDevDelete.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.btnDevDelete.Width = 25;
            // 
            // txtDevInternalId
            // 
            this.txtDevInternalId.HeaderText = "DevInternalId";
            this.txtDevInternalId.Name = "txtDevInternalId";
            this.txtDevInternalId.ReadOnly = true;
            this.txtDevInternalId.Visible = false;
            // 
            // txtDevOwnerId
            // 
            this.txtDevOwnerId.HeaderText = "DevOwnerId";
            this.txtDevOwnerId.Name = "txtDevOwnerId";
            this.txtDevOwnerId.Visible = false;
            // 
            // CtrlOnOffDevices
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dgvOnOffDevices);
            this.Controls.Add(this.btnAddOnOffDevice);
            this.Name = "CtrlOnOffDevices";
            this.Size = new System.Drawing.Size(567, 328);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.CtrlOnOffDevices_Layout);
            ((System.ComponentModel.ISupportInitialize)(this.dgvOnOffDevices)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button btnAddOnOffDevice;
        private System.Windows.Forms.DataGridView dgvOnOffDevices;
        private System.Windows.Forms.DataGridViewTextBoxColumn txtDevType;
        private System.Windows.Forms.DataGridViewTextBoxColumn txtDevOwner;
        private System.Windows.Forms.DataGridViewTextBoxColumn txtDevGlobalId;
        /// <summary>
        /// The names btnDevEdit and btnDevDelete are compared as strings in CellClick and passed to
        /// ButtonPainter, so renaming either column breaks both.
        /// </summary>
        private System.Windows.Forms.DataGridViewButtonColumn btnDevEdit;
        private System.Windows.Forms.DataGridViewButtonColumn btnDevDelete;
        /// <summary>
        /// Hidden column holding the id that delete and edit use. Its name must match the strings
        /// in ShowOnOffDevices and CellClick.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn txtDevInternalId;
        private System.Windows.Forms.DataGridViewTextBoxColumn txtDevOwnerId;
    }
}
