/*
 * Shows the device model's wireless zones in a grid and the four service events (tamper, battery,
 * test, jamming) as checkboxes, and writes user changes straight into the objects the model
 * returns. ShowDeviceRadioZones is the single reload path: it rebuilds the grid from the model's
 * table, refreshes the parent settings control, then resets the checkboxes. Every handler that
 * changes data ends by calling it or ShowServiceZones. The Updating flag keeps the grid handlers
 * from reacting to the rebuild's own row and cell writes. The grid shows each zone's hardware id
 * plus one, and the handlers subtract one to find the zone again.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using static Encoders.Multizone_HW3;

namespace ConfiguratorV2
{
    public partial class CtrlRadioZones : UserControl
    {
        DeviceModel CurrentModel = null;
        /// <summary>
        /// Set only by a name edit and cleared at the start of each rebuild; it decides whether
        /// CellValueChanged posts a reload.
        /// </summary>
        bool DataChanged = false;
        /// <summary>
        /// True while ShowDeviceRadioZones runs; CellClick and CellValueChanged return at once when
        /// it is set.
        /// </summary>
        bool Updating = false;
        CtrlSystemSettings topCtrl = null;
        /// <summary>
        /// Set by CellValueChanged and cleared by the next CellClick, which it swallows.
        /// </summary>
        bool IgnoreEditClick = false;
        /// <summary>
        /// The grid stays empty here; the first Layout event fills it.
        /// </summary>
        public CtrlRadioZones(DeviceModel currentModel,CtrlSystemSettings ctrlSystemSettings)
        {
            InitializeComponent();
            CurrentModel = currentModel;
            topCtrl = ctrlSystemSettings;
            ToolTipProvider.SubscribeToEvents(Controls);
        }

        private void ShowDeviceRadioZones()
        {
            DataChanged = false;
            Updating = true;

            // Rows are rebuilt from scratch, so any unsaved cell state is lost.
            dgvRadioZones.Rows.Clear();
            DataTable radioZones = CurrentModel.GetDeviceRadioZones();
      
            foreach (DataRow row in radioZones.Rows)
            {
                int rowId = dgvRadioZones.Rows.Add();
                DataGridViewRow gridRow = dgvRadioZones.Rows[rowId];

                // The hardware id is shown one-based: ZoneHWId 0 appears as 1. Convert.ToByte
                // throws if the stored id is above 255.
                gridRow.Cells[txtRZoneId.Name].Value = (Convert.ToByte(row["ZoneHWId"]) + 1);
                gridRow.Cells[txtRZoneMessage.Name].Value = row["ZoneSMSMessage"];

                gridRow.Cells[txtRZoneId.Name].ReadOnly = true;
                // Names start locked; the Edit button column unlocks a row's name cell.
                gridRow.Cells[txtRZoneMessage.Name].ReadOnly = true;
            }

            ButtonPainter.UpdateCellColors(dgvRadioZones);

            // The parent control is told to refresh its own wireless zone view after every reload.
            topCtrl.ShowRadioZones();
            ShowServiceZones();

            Updating = false;
        }

        private void btnAddRadioZone_Click(object sender, EventArgs e)
        {
            // Null means the model has no free slot for another zone.
            RadioZone newZone = CurrentModel.GetNewRadioZone();
            if (newZone != null)
            {
                FrmRadioZoneSimple frmZoneInput = new FrmRadioZoneSimple(newZone, CurrentModel);
                frmZoneInput.ShowDialog();
                frmZoneInput.Dispose();
            }
            else
                Message.Show(this,"Нет места для новой беспроводной зоны");

            // Reloads even when the dialog was cancelled, so the grid always matches the model.
            ShowDeviceRadioZones();
        }

        private void CtrlRadioZones_Layout(object sender, LayoutEventArgs e)
        {
            // The first layout pass loads the grid and checkboxes from the model; later ones keep
            // the cell state, and the handlers reload after each change.
            Layout -= CtrlRadioZones_Layout;
            ShowDeviceRadioZones();
        }

        private void dgvRadioZones_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (Updating) return;
            if (e.RowIndex < 0) return;
            if (IgnoreEditClick)
            {
                IgnoreEditClick = false;
                return;
            }

            int num = Convert.ToInt16(dgvRadioZones.Rows[e.RowIndex].Cells[txtRZoneId.Name].Value);
            // The one-based displayed number is turned back into the model id: "3" becomes 2.
            num--;

            string colName = Convert.ToString(dgvRadioZones.Columns[e.ColumnIndex].Name);
            RadioZone zone = CurrentModel.GetRadioZoneById(num);
            string message = Convert.ToString(dgvRadioZones.Rows[e.RowIndex].Cells[txtRZoneMessage.Name].Value);
            // The three column checks are independent; a click on the Number or Name column
            // matches none of them.
            if (colName == btnRZoneAdvancedSettings.Name)
            {
                FrmRadioZoneAdvaced zoneAdvanced = new FrmRadioZoneAdvaced(zone,CurrentModel,message,false);
                zoneAdvanced.ShowDialog();
                zoneAdvanced.Dispose();

                ShowDeviceRadioZones();
            }
            if (colName == btnRZoneDelete.Name)
            {
                CurrentModel.DeleteRadioZone(zone.Id);
                ShowDeviceRadioZones();
            }
            if (colName == btnRZoneEdit.Name)
            {
                // Each click on Edit flips the row's name cell between editable and locked.
                dgvRadioZones.Rows[e.RowIndex].Cells[txtRZoneMessage.Name].ReadOnly = 
                !dgvRadioZones.Rows[e.RowIndex].Cells[txtRZoneMessage.Name].ReadOnly;
            }

            // Button colours are refreshed after every handled click, including a plain Edit
            // toggle that does no reload.
            ButtonPainter.UpdateCellColors(dgvRadioZones);
        }

        private void dgvRadioZones_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (Updating) return;
            if (e.RowIndex < 0) return;

            
            
            // Same one-based to zero-based mapping as in CellClick.
            int num = Convert.ToInt16(dgvRadioZones.Rows[e.RowIndex].Cells[txtRZoneId.Name].Value);
            num--;

            string colName = Convert.ToString(dgvRadioZones.Columns[e.ColumnIndex].Name);
            RadioZone zone = CurrentModel.GetRadioZoneById(num);
            string message = Convert.ToString(dgvRadioZones.Rows[e.RowIndex].Cells[txtRZoneMessage.Name].Value);
            
            if (zone != null)
            {
                if (colName == txtRZoneMessage.Name)
                {
                    // The new name goes straight into the model's zone object; no separate save
                    // step follows here.
                    zone.sms_text = message;
                    // The click that ends an edit can reach CellClick after the grid has already
                    // been rebuilt. Skipping that one click keeps it from being taken as an Edit,
                    // Advanced or Delete press. Only a click ends the edit with a mouse button
                    // down; Enter or Tab leave no click to skip.
                    IgnoreEditClick = MouseButtons != MouseButtons.None;
                    DataChanged = true;
                }
            }
            else
                Message.Show(this,"Беспроводная зона не найдена по Id");
            
            // Posted, so the grid first ends its key or click.
            if (DataChanged) BeginInvoke((MethodInvoker)ShowDeviceRadioZones);
        }

        private void chbTamperOn_CheckedChanged(object sender, EventArgs e)
        {
            string name = ((CheckBox)sender).Name;
            // 255 marks that the sender matched none of the four checkboxes.
            int tag = 255;

            if (name == chbTamperOn.Name) tag = (int)RadioZoneService.Tamper;
            if (name == chbBatteryOn.Name) tag = (int)RadioZoneService.Battery;
            if (name == chbTestOn.Name) tag = (int)RadioZoneService.Test;
            if (name == chbJammingOn.Name) tag = (int)RadioZoneService.Jamming;

            if (tag == 255)
            {
                Message.Show(this, "Error in chbTamperOn_CheckedChanged()");
                return;
            }
            
            ServiceZone currZone = CurrentModel.GetServiceZoneById(tag);
            // After the model is updated, ShowServiceZones reloads all four boxes. Setting Checked
            // to the value it already has raises no event, so the round trip stops there.
            currZone.on_guard = ((CheckBox)sender).Checked;

            ShowServiceZones();
        }
        private void ShowServiceZones()
        {
            // Any box whose value changes raises CheckedChanged, which writes the same value back
            // into the model.
            chbTamperOn.Checked = CurrentModel.GetServiceZoneById((int)RadioZoneService.Tamper).on_guard;
            chbBatteryOn.Checked = CurrentModel.GetServiceZoneById((int)RadioZoneService.Battery).on_guard;
            chbTestOn.Checked = CurrentModel.GetServiceZoneById((int)RadioZoneService.Test).on_guard;
            chbJammingOn.Checked = CurrentModel.GetServiceZoneById((int)RadioZoneService.Jamming).on_guard;
        }

        private void btnTamperAdvanced_Click(object sender, EventArgs e)
        {
            string name = ((Button)sender).Name;
            // Uses the same 255 value and sender-name mapping as the checkbox handler, applied to
            // the four Advanced buttons.
            int tag = 255;

            if (name == btnTamperAdvanced.Name) tag = (int)RadioZoneService.Tamper;
            if (name == btnBatteryAdvanced.Name) tag = (int)RadioZoneService.Battery;
            if (name == btnTestAdvanced.Name) tag = (int)RadioZoneService.Test;
            if (name == btnJammingAdvanced.Name) tag = (int)RadioZoneService.Jamming;

            if (tag == 255)
            {
                Message.Show(this, "Error in btnTamperAdvanced_Click()");
                return;
            }

            ServiceZone currZone = CurrentModel.GetServiceZoneById(tag);

            FrmServiceZoneAdvaced serviceZoneAdvanced = new FrmServiceZoneAdvaced(currZone,CurrentModel);
            serviceZoneAdvanced.ShowDialog();
            serviceZoneAdvanced.Dispose();

            // Only the checkboxes are reloaded after the dialog, not the grid.
            ShowServiceZones();
        }

        private void dgvRadioZones_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Header cells have row index -1 and keep the default painting.
            if (e.RowIndex == -1) return;
            if (dgvRadioZones.Columns[e.ColumnIndex].CellType == typeof(DataGridViewButtonCell))
            {
                string name = dgvRadioZones.Columns[e.ColumnIndex].Name;
                // The column name tells ButtonPainter which image to draw in the button cell.
                ButtonPainter.DrawImage((DataGridViewButtonCell)dgvRadioZones.Rows[e.RowIndex].Cells[e.ColumnIndex],
                                         e, name);
            }
        }
    }
}
