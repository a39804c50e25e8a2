using System;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using ConfiguratorV2.Properties;
using static Encoders.Multizone_HW3;

namespace ConfiguratorV2
{
    public partial class CtrlWiredZones : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }
        
        private DeviceModel CurrentModel = null;
        private bool DataChanged = false;
        private bool Updating = false;
        private bool IgnoreEditClick = false; // игнорирует клик, которым закончено изменение значения в ячейке

        public CtrlWiredZones(DeviceModel currentModel)
        {
            // Changes the UI culture of the whole calling thread, not just this control, and must
            // precede InitializeComponent to affect its resources.
            Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo("en-US");
            InitializeComponent();
            // Mono's combo cell reads the grid's BindingContext as it fills its editor; the form's, made by
            // that first read, rebinds the grid, which commits the still empty editor as the zone's type.
            dgvWiredZones.BindingContext = new BindingContext();
            CurrentModel = currentModel;
            ToolTipProvider.SubscribeToEvents(this.Controls);
        }
        
        /// <summary>
        /// Reloads the grid from the model, so unsaved grid state is lost and every row is left
        /// read-only.
        /// </summary>
        private void ShowDeviceWiredZones()
        {
            DataChanged = false;
            // Suppresses dgvWiredZones_CellValueChanged while cells are filled, so loading rows
            // never writes back to the zones.
            Updating = true;

            dgvWiredZones.Rows.Clear();
            DataTable dt = CurrentModel.GetDeviceWiredZones();
            foreach (DataRow dr in dt.Rows)
            {
                int index = dgvWiredZones.Rows.Add();
                DataGridViewRow row = dgvWiredZones.Rows[index];

                // ZoneHWId is zero-based but shown one-based: ZoneHWId 0 appears as zone 1. The
                // handlers subtract 1 again before looking up the zone.
                row.Cells["txtZoneId"].Value = Convert.ToByte(dr["ZoneHWId"]) + 1;
                row.Cells["txtZoneMessage"].Value = dr["ZoneSMSMessage"];
                row.Cells["cmbZoneType"].Value = dr["ZoneType"];

                row.Cells["txtZoneId"].ReadOnly = true;
                row.Cells["txtZoneMessage"].ReadOnly = true;
                row.Cells["cmbZoneType"].ReadOnly = true;
            }

            ButtonPainter.UpdateCellColors(dgvWiredZones);

            Updating = false;
        }

        private void btnAddWiredZone_Click(object sender, EventArgs e)
        {
            WiredZone zone = CurrentModel.GetNewWiredZone();
            if (zone != null)
            {
                FrmWiredZoneSimple frm = new FrmWiredZoneSimple(zone, CurrentModel);
                frm.ShowDialog();
                frm.Dispose();
            }
            else Message.Show(this, "Нет места для новой проводной зоны");

            // Refreshes even when the dialog was cancelled or there was no free slot.
            ShowDeviceWiredZones();
        }

        private void CtrlWiredZones_Layout(object sender, LayoutEventArgs e)
        {
            // Fills the list on the first layout pass only, so a later resize or relayout keeps
            // the rows the user had unlocked; the handlers rebuild it after each change.
            Layout -= CtrlWiredZones_Layout;
            ShowDeviceWiredZones();
        }

        // сменилось название или тип зоны
        private void dgvWiredZones_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (Updating) return;

            // Header-row events carry index -1 and have no zone.
            if (e.RowIndex < 0) return;

            int id = Convert.ToInt16(dgvWiredZones.Rows[e.RowIndex].Cells["txtZoneId"].Value);
            id--;

            string editedCellName = Convert.ToString(dgvWiredZones.Columns[e.ColumnIndex].Name);

            WiredZone zone = CurrentModel.GetWiredZoneById(id);

            string nameValue = Convert.ToString(dgvWiredZones.Rows[e.RowIndex].Cells["txtZoneMessage"].Value);
            object typeValue = dgvWiredZones.Rows[e.RowIndex].Cells["cmbZoneType"].Value;

            if (zone != null)
            {
                if (editedCellName == "txtZoneMessage")
                {
                    zone.sms_text = nameValue;
                    
                    // Only a click ends the edit with a mouse button down; Enter or Tab leave no
                    // click to skip.
                    IgnoreEditClick = MouseButtons != MouseButtons.None;
                    DataChanged = true;
                }

                if (editedCellName == "cmbZoneType")
                {
                    zone.ok_value = Convert.ToString(typeValue);

                    IgnoreEditClick = MouseButtons != MouseButtons.None;
                    DataChanged = true;
                }
            }
            else Message.Show(this, "Проводная зона не найдена по Id");

            // Rebuilding the grid locks every row again, which ends edit mode after a single
            // change. Posted, so the grid first ends its key or click.
            if (DataChanged) BeginInvoke((MethodInvoker)ShowDeviceWiredZones);
        }

        private void dgvWiredZones_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) return;

            // Only the click that ended a value change is swallowed, and the flag is cleared
            // here.
            if (IgnoreEditClick)
            {
                IgnoreEditClick = false;
            }
            else
            {            
                int id = Convert.ToInt16(dgvWiredZones.Rows[e.RowIndex].Cells["txtZoneId"].Value);
                id--;

                string colName = Convert.ToString(dgvWiredZones.Columns[e.ColumnIndex].Name);

                WiredZone zone = CurrentModel.GetWiredZoneById(id);

                string nameValue = Convert.ToString(dgvWiredZones.Rows[e.RowIndex].Cells["txtZoneMessage"].Value);
                object typeValue = dgvWiredZones.Rows[e.RowIndex].Cells["cmbZoneType"].Value;

                // расширенные настройки
                if (colName == "btnZoneAdvancedSettings")
                {
                    FrmWiredZoneAdvaced frm = new FrmWiredZoneAdvaced(zone, CurrentModel, nameValue, typeValue, false);
                    frm.ShowDialog();
                    frm.Dispose();

                    ShowDeviceWiredZones();
                }

                // редактирование свойств зоны
                if (colName == "btnZoneEdit")
                {
                    // Each press toggles both cells: the first unlocks the name and type, the
                    // second locks them again.
                    dgvWiredZones.Rows[e.RowIndex].Cells["txtZoneMessage"].ReadOnly = !dgvWiredZones.Rows[e.RowIndex].Cells["txtZoneMessage"].ReadOnly;
                    dgvWiredZones.Rows[e.RowIndex].Cells["cmbZoneType"].ReadOnly = !dgvWiredZones.Rows[e.RowIndex].Cells["cmbZoneType"].ReadOnly;
                }

                // удаление зоны
                if (colName == "btnZoneDelete")
                {
                    CurrentModel.DeleteWiredZone(zone.Id);

                    ShowDeviceWiredZones();
                }

                // обновляем картинки в кнопках
                ButtonPainter.UpdateCellColors(dgvWiredZones);
            }
        }

        // перерисовка кнопок
        private void dgvWiredZones_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Header cells keep default painting; only button cells get images.
            if (e.RowIndex == -1) return;

            if (dgvWiredZones.Columns[e.ColumnIndex].CellType == typeof(DataGridViewButtonCell))//если нужный тип ячейки
            {
                string btnName = dgvWiredZones.Columns[e.ColumnIndex].Name;
                ButtonPainter.DrawImage((DataGridViewButtonCell)dgvWiredZones.Rows[e.RowIndex].Cells[e.ColumnIndex], e, btnName);
            }
        }
    }
    
}
