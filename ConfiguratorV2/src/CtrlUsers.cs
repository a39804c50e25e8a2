/*
 * Shows the device's owners in a grid and lets the user add, rename, change a phone number, open
 * advanced settings or delete each owner. ShowDeviceUsers rebuilds every row from the model's
 * owner table on the first layout and after each change. Edits reach the model through
 * CellValueChanged, which checks a new name or phone before storing it on the Owner. Three flags
 * coordinate the handlers: Updating silences value events while filling, UserDataChanged asks for
 * a posted reload, and IgnoreEditClick drops the click that ended an accepted edit.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using static Encoders.Multizone_HW3;
using ComCommunicator;

namespace ConfiguratorV2
{
	/// <summary>
	/// Grid of device owners with inline edit of name and phone, advanced settings and delete
	/// buttons per row.
	/// </summary>
	public class CtrlUsers : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Handlers find columns by their Name strings, so a renamed column in InitializeComponent
		/// silently stops its branch from matching.
		/// </summary>
		private System.Windows.Forms.DataGridView dgvUsers;
		private System.Windows.Forms.Button btnAddUser;
		private System.Windows.Forms.DataGridViewTextBoxColumn txtOwnerNumber;
		private System.Windows.Forms.DataGridViewTextBoxColumn txtOwnerName;
		private System.Windows.Forms.DataGridViewTextBoxColumn txtOwnerPhone;
		private System.Windows.Forms.DataGridViewButtonColumn btnOwnerEdit;
		private System.Windows.Forms.DataGridViewButtonColumn btnOwnerAdvancedSettings;
		private System.Windows.Forms.DataGridViewButtonColumn btnOwnerDelete;
        /// <summary>
        /// Hidden column holding the model's owner id for each row.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn txtOwnerId;

		// Developer Code:
		private MainForm MainFrm = null;
        private DeviceModel CurrentModel = null;
        private Communicator Comm = null;
		/// <summary>
		/// Set by any name or phone edit, accepted or not, and cleared at the start of every
		/// reload.
		/// </summary>
		private bool UserDataChanged = false;
		private bool Updating = false;
		/// <summary>
		/// Consumed by exactly one CellClick, which then does nothing else, even on a button cell.
		/// </summary>
		private bool IgnoreEditClick = false;
        private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// ParentForm is null until the control sits on a form, so the main form is looked up on
		/// Load; if the parent is not a MainForm, MainFrm stays null and no save hook is added.
		/// </summary>
		public CtrlUsers(DeviceModel currentModel, Communicator comm)
		{
			InitializeComponent();
            CurrentModel = currentModel;
            Comm = comm;
			ToolTipProvider.SubscribeToEvents(this.Controls);
			// Unsubscribed in Dispose.
			Load += (s, e) => { MainFrm = ParentForm as MainForm; if (MainFrm != null) MainFrm.SaveDataRequested += MainFrm_SaveDataRequested; };
		}

		private void MainFrm_SaveDataRequested(object sender, EventArgs e)
		{
			// Commits a cell still in edit so its value passes through CellValueChanged and its
			// checks.
			dgvUsers.EndEdit(DataGridViewDataErrorContexts.Commit);
			dgvUsers.Refresh();
			// Set only after the commit, so an accepted edit is already on the Owner when writing
			// is allowed.
			MainFrm.AllowToWrite = true;
		}

		private void btnAddUser_Click(object sender, EventArgs e)
		{
			// A null result means no free owner slot.
			Owner owner = CurrentModel.GetNewOwner();
			if (owner != null)
			{
				FrmUserSimple frm = new FrmUserSimple(owner, CurrentModel, Comm);
				frm.ShowDialog();
				// A form shown with ShowDialog is not disposed on close, so it is disposed here.
				frm.Dispose();
			}
			else
			{
				Message.Show(this, "Нет места для нового хозяина");
			}

			// Reloads whether the dialog saved, was closed, or no free owner slot existed.
			ShowDeviceUsers();
		}

		private void ShowDeviceUsers()
		{
			UserDataChanged = false;
			// Setting cell values below fires CellValueChanged; this flag makes that handler skip
			// every change until the grid is filled.
			Updating = true;
			// Clearing also drops any per-row ReadOnly toggles, so every reload starts with all
			// rows locked.
			dgvUsers.Rows.Clear();
            DataTable dt = CurrentModel.GetDeviceOwners();

            foreach (DataRow row in dt.Rows)
            {
                int newRowIndex = dgvUsers.Rows.Add();
                DataGridViewRow r = dgvUsers.Rows[newRowIndex];
                r.Cells["txtOwnerName"].Value   = row["OwnerName"];
                r.Cells["txtOwnerPhone"].Value  = row["OwnerPhone"];
                // New rows stay locked until their edit button is clicked.
                r.Cells["txtOwnerName"].ReadOnly = true;
                r.Cells["txtOwnerPhone"].ReadOnly = true;
                r.Cells["txtOwnerId"].Value      = row["OwnerId"];
                // Shown number is the id plus one, e.g. OwnerId 0 appears as 1.
                r.Cells["txtOwnerNumber"].Value  = (Convert.ToInt16(row["OwnerId"]) + 1);
            }
            
            // Called after the ReadOnly flags are set here, and again after each toggle in
            // CellClick.
            ButtonPainter.UpdateCellColors(dgvUsers);
			
			Updating = false;
			dgvUsers.Refresh();
		}

		private void dgvUsers_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			if (IgnoreEditClick)
			{
				IgnoreEditClick = false;
			}
			else
			{
				// A click on the header row has RowIndex -1 and does nothing.
				if (e.RowIndex < 0) return;

				// The owner is found through the hidden id column, not the row index, since rows
				// follow the order GetDeviceOwners returns.
				int ownerId = Convert.ToInt16(dgvUsers.Rows[e.RowIndex].Cells["txtOwnerId"].Value);
				string colName = Convert.ToString(dgvUsers.Columns[e.ColumnIndex].Name);
				Owner owner = CurrentModel.GetOwnerById(ownerId);
				string name  = Convert.ToString(dgvUsers.Rows[e.RowIndex].Cells["txtOwnerName"].Value);
				string phone = Convert.ToString(dgvUsers.Rows[e.RowIndex].Cells["txtOwnerPhone"].Value);


				// The advanced dialog receives the name and phone as they appear in the grid,
				// alongside the Owner.
				if (colName == "btnOwnerAdvancedSettings")
				{
					FrmUserAdvanced frm = new FrmUserAdvanced(owner, CurrentModel, name, phone, Comm);
					frm.ShowDialog();
					frm.Dispose();

					ShowDeviceUsers();
					Refresh();
				}
				if (colName == "btnOwnerDelete")
				{
                    // Deletes at once, then the reload removes the row.
                    CurrentModel.DeleteOwner(owner.Id);
					ShowDeviceUsers();
				}
				if (colName == "btnOwnerEdit")
				{
					// The edit button toggles name and phone between editable and read-only; any
					// reload makes them read-only again.
					dgvUsers.Rows[e.RowIndex].Cells["txtOwnerName"].ReadOnly = !dgvUsers.Rows[e.RowIndex].Cells["txtOwnerName"].ReadOnly;
					dgvUsers.Rows[e.RowIndex].Cells["txtOwnerPhone"].ReadOnly = !dgvUsers.Rows[e.RowIndex].Cells["txtOwnerPhone"].ReadOnly;
					ButtonPainter.UpdateCellColors(dgvUsers);
				}
			}
		}

        private void dgvUsers_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (Updating) return;
            // Header cells carry no owner id.
            if (e.RowIndex < 0) return;

            Int16 ownerId = Convert.ToInt16(dgvUsers.Rows[e.RowIndex].Cells["txtOwnerId"].Value);
            string colName = Convert.ToString(dgvUsers.Columns[e.ColumnIndex].Name);
            Owner owner = CurrentModel.GetOwnerById(ownerId);
            string name  = Convert.ToString(dgvUsers.Rows[e.RowIndex].Cells["txtOwnerName"].Value);
            string phone = Convert.ToString(dgvUsers.Rows[e.RowIndex].Cells["txtOwnerPhone"].Value);

            if (owner != null)
            {
                if (colName == "txtOwnerName")
                {
                    // The owner's own Id is passed along with the new name.
                    if (CurrentModel.CheckUserName(name, owner.Id))
                    {
                        owner.Name = name;
                        // A value was accepted and the rows are rebuilt below, so the click that
                        // ended the edit, on whatever cell, is skipped once. Only a click ends it
                        // with a mouse button down; Enter or Tab leave no click to skip.
                        IgnoreEditClick = MouseButtons != MouseButtons.None;
                    }
                    UserDataChanged = true;
                }
                if (colName == "txtOwnerPhone")
                {
                    if (CurrentModel.CheckUserPhone(phone, owner.Id))
                    {
                        owner.Phone = phone;
                        IgnoreEditClick = MouseButtons != MouseButtons.None;
                    }
                    UserDataChanged = true;
                }
            }
            else
            {
                Message.Show(this, "Хозяин не найден по ID");
            }

            // Also runs when the check rejected the value, so the row falls back to what the model
            // holds and turns read-only again. Posted, so the grid first ends its key or click.
            if (UserDataChanged) BeginInvoke((MethodInvoker)ShowDeviceUsers);
        }
        /// <summary>
        /// Wired to Layout in InitializeComponent and removed on its first call.
        /// </summary>
        private void CtrlUsers_Layout(object sender, LayoutEventArgs e)
		{
			// The grid is filled from the model on the first layout pass of this control only, so a
			// later one keeps the rows the user had unlocked; the handlers rebuild it after each change.
			Layout -= CtrlUsers_Layout;
			ShowDeviceUsers();
		}

		private void dgvUsers_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			// Header cells keep the default painting.
			if (e.RowIndex == -1) return;

			// Если ячейка имеет тип Button то рисуем ее сами
			if (dgvUsers.Columns[e.ColumnIndex].CellType == typeof(DataGridViewButtonCell))
			{
				string name = dgvUsers.Columns[e.ColumnIndex].Name;
				// The button's column name is passed so the painter can tell the three button
				// kinds apart.
				ButtonPainter.DrawImage((DataGridViewButtonCell)dgvUsers.Rows[e.RowIndex].Cells[e.ColumnIndex], e, name);
			}
		}


		#region Component Designer generated code
        /// <summary>
        /// Unsubscribing from the main form stops its event from keeping this control alive and
        /// calling into it after disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (MainFrm != null) MainFrm.SaveDataRequested -= MainFrm_SaveDataRequested;
            base.Dispose(disposing);
        }

        /// <summary>
        /// MaxInputLength caps typing at 15 characters for names and 13 for phones, before any
        /// model check runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.dgvUsers = new System.Windows.Forms.DataGridView();
            this.btnAddUser = new System.Windows.Forms.Button();
            this.txtOwnerNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.txtOwnerName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.txtOwnerPhone = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnOwnerEdit = new System.Windows.Forms.DataGridViewButtonColumn();
            this.btnOwnerAdvancedSettings = new System.Windows.Forms.DataGridViewButtonColumn();
            this.btnOwnerDelete = new System.Windows.Forms.DataGridViewButtonColumn();
            this.txtOwnerId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvUsers)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvUsers
            // 
            this.dgvUsers.AllowUserToAddRows = false;
            this.dgvUsers.AllowUserToDeleteRows = false;
            this.dgvUsers.AllowUserToResizeRows = false;
            this.dgvUsers.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvUsers.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvUsers.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.txtOwnerNumber,
            this.txtOwnerName,
            this.txtOwnerPhone,
            this.btnOwnerEdit,
            this.btnOwnerAdvancedSettings,
            this.btnOwnerDelete,
            this.txtOwnerId});
            this.dgvUsers.GridColor = System.Drawing.SystemColors.ControlText;
            this.dgvUsers.Location = new System.Drawing.Point(3, 45);
            this.dgvUsers.Name = "dgvUsers";
            this.dgvUsers.RowHeadersVisible = false;
            this.dgvUsers.RowTemplate.Height = 25;
            this.dgvUsers.Size = new System.Drawing.Size(330, 282);
            this.dgvUsers.TabIndex = 4;
            this.dgvUsers.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvUsers_CellClick);
            this.dgvUsers.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvUsers_CellPainting);
            this.dgvUsers.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvUsers_CellValueChanged);
            // 
            // btnAddUser
            // 
            this.btnAddUser.Image = global::ConfiguratorV2.Properties.Resources.add_user;
            this.btnAddUser.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAddUser.Location = new System.Drawing.Point(3, 3);
            this.btnAddUser.Name = "btnAddUser";
            this.btnAddUser.Size = new System.Drawing.Size(87, 36);
            this.btnAddUser.TabIndex = 3;
            this.btnAddUser.Text = "Добавить";
            this.btnAddUser.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAddUser.UseVisualStyleBackColor = true;
            this.btnAddUser.Click += new System.EventHandler(this.btnAddUser_Click);
            // 
            // txtOwnerNumber
            // 
            this.txtOwnerNumber.HeaderText = "Номер";
            this.txtOwnerNumber.Name = "txtOwnerNumber";
            this.txtOwnerNumber.ReadOnly = true;
            this.txtOwnerNumber.Width = 50;
            // 
            // txtOwnerName
            // 
            this.txtOwnerName.HeaderText = "Имя";
            this.txtOwnerName.MaxInputLength = 15;
            this.txtOwnerName.Name = "txtOwnerName";
            // 
            // txtOwnerPhone
            // 
            this.txtOwnerPhone.HeaderText = "Телефон";
            this.txtOwnerPhone.MaxInputLength = 13;
            this.txtOwnerPhone.Name = "txtOwnerPhone";
            // 
            // btnOwnerEdit
            // 
            this.btnOwnerEdit.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.btnOwnerEdit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOwnerEdit.HeaderText = "";
            this.btnOwnerEdit.Name = "btnOwnerEdit";
            this.btnOwnerEdit.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.btnOwnerEdit.Width = 25;
            // 
            // btnOwnerAdvancedSettings
            // 
            this.btnOwnerAdvancedSettings.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.btnOwnerAdvancedSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOwnerAdvancedSettings.HeaderText = "";
            this.btnOwnerAdvancedSettings.Name = "btnOwnerAdvancedSettings";
            this.btnOwnerAdvancedSettings.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.btnOwnerAdvancedSettings.Width = 25;
            // 
            // btnOwnerDelete
            // 
            this.btnOwnerDelete.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.btnOwnerDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOwnerDelete.HeaderText = "";
            this.btnOwnerDelete.Name = "btnOwnerDelete";
            this.btnOwnerDelete.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.btnOwnerDelete.Width = 25;
            // 
            // txtOwnerId
            // 
            this.txtOwnerId.HeaderText = "OwnerId";
            this.txtOwnerId.Name = "txtOwnerId";
            this.txtOwnerId.Visible = false;
            // 
            // CtrlUsers
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dgvUsers);
            this.Controls.Add(this.btnAddUser);
            this.Name = "CtrlUsers";
            this.Size = new System.Drawing.Size(658, 335);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.CtrlUsers_Layout);
            ((System.ComponentModel.ISupportInitialize)(this.dgvUsers)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion
	}
}
