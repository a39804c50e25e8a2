/*
 * Shows the device state in three read-only grids: wired zones, radio sensors and environment
 * values, each filled from a DataTable that DeviceModel returns. Each refresh button checks the
 * connection and passes the model's update commands to the Communicator as CommandNoAnswer work.
 * When the Communicator raises WorkFinished for that work type, the control rebuilds all three
 * grids from the model. The tab control's Layout event also rebuilds them, reading only the model
 * and sending nothing to the device.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using ConfiguratorV2.Properties;
using System.Windows.Forms;

namespace ConfiguratorV2
{
    public partial class CtrlSystemState : UserControl
    {
        IContainer components = null;
        DeviceModel CurrentModel = null;
        ComCommunicator.Communicator Comm = null;

        /// <summary>
        /// comm must be non-null, because its WorkFinished event is subscribed here and
        /// unsubscribed again in Dispose.
        /// </summary>
        public CtrlSystemState(DeviceModel currentModel, ComCommunicator.Communicator comm)
        {
            CurrentModel = currentModel;
            Comm = comm;

            InitializeComponent();

            Comm.WorkFinished += new ComCommunicator.Communicator.WorkFinishedEventHandler(Comm_WorkFinished);

            // This runs after InitializeComponent, so that this.Controls already holds the tab
            // control and its children.
            ToolTipProvider.SubscribeToEvents(this.Controls);
        }

        /// <summary>
        /// Guards Dispose so that the unsubscribe and the disposal of components run once, even if
        /// Dispose is called again; base.Dispose still runs on every call.
        /// </summary>
        bool isDisposed = false;
        protected override void Dispose(bool disposeManaged)
        {
            if (!isDisposed)
            {
                if (disposeManaged)
                {
                    //unsubscribe from CommWorkFinished event
                    Comm.WorkFinished -= new ComCommunicator.Communicator.WorkFinishedEventHandler(Comm_WorkFinished);
                    if (components != null) components.Dispose();
                }
                isDisposed = true;
            }
            base.Dispose(disposeManaged);
        }
        private void ShowWiredZones()
        {
            // Clearing first makes each call a full rebuild, so rows never pile up over repeated
            // refreshes.
            this.dgvWiredZonesState.Rows.Clear();
            DataTable dt = CurrentModel.GetWiredZoneStates();
            foreach (DataRow dr in dt.Rows)
            {
                int rowId = this.dgvWiredZonesState.Rows.Add();
                DataGridViewRow row = this.dgvWiredZonesState.Rows[rowId];
                // The model's ids are zero-based and the grid shows them one-based: a ZoneId of 0
                // is shown as 1.
                row.Cells["WZoneId"].Value = Convert.ToUInt16(dr["ZoneId"]) + 1;
                row.Cells["WZoneSMSText"].Value = dr["ZoneSMSText"];
                row.Cells["WZoneState"].Value = dr["ZoneState"];
            }
        }

        private void ShowRadioSensors()
        {
            this.dgvRadioSensorsState.Rows.Clear();
            DataTable dt = CurrentModel.GetRadioZoneStates();
            foreach (DataRow dr in dt.Rows)
            {
                int rowId = this.dgvRadioSensorsState.Rows.Add();
                DataGridViewRow row = this.dgvRadioSensorsState.Rows[rowId];

                // Convert.ToByte throws for values outside 0..255. The zone id, sensor id and
                // position are all shifted to one-based, so a PosInZone of 2 is shown as 3.
                row.Cells["RSensorZoneId"].Value = Convert.ToByte(dr["ZoneId"]) + 1;
                row.Cells["RSensorZoneSMSText"].Value = dr["ZoneSMSText"];
                row.Cells["RSensorGlobalId"].Value = Convert.ToByte(dr["SensorId"]) + 1;
                row.Cells["RSensorName"].Value = dr["SensorName"];
                row.Cells["RSensorState"].Value = dr["SensorState"];
                row.Cells["RSensorBattery"].Value = dr["Battery"];
                row.Cells["RSensorSignal"].Value = dr["Signal"];
                row.Cells["RSensorPosInZone"].Value = Convert.ToByte(dr["PosInZone"]) + 1;
                row.Cells["RSensorCodeCRC16"].Value = dr["code_crc16"];
                row.Cells["RSensorType"].Value = dr["SensorType"];
            }
            // Forces the grid to repaint now, rather than waiting for the next paint message.
            this.dgvRadioSensorsState.Update();
            this.dgvRadioSensorsState.Invalidate();
            this.dgvRadioSensorsState.Refresh();
        }

        private void ShowEnvirometState()
        {
            this.dgvEnviromentState.Rows.Clear();
            DataTable dt = CurrentModel.GetEnviromentState();
            foreach (DataRow dr in dt.Rows)
            {
                int rowId = this.dgvEnviromentState.Rows.Add();
                DataGridViewRow row = this.dgvEnviromentState.Rows[rowId];

                row.Cells["txtName"].Value = dr["Name"];
                row.Cells["txtValue"].Value = dr["Value"];

                // A DBNull Color leaves the row white. Any other value is read as a packed ARGB
                // int, so its top byte is the alpha and a zero there gives a transparent
                // background.
                System.Drawing.Color clr = System.Drawing.Color.White;
                if (dr["Color"] != DBNull.Value)
                    clr = System.Drawing.Color.FromArgb(Convert.ToInt32(dr["Color"]));

                row.DefaultCellStyle.BackColor = clr;
            }

        }

        delegate void EmptyDelegate();

        private void ShowDeviceStates()
        {
            // When called from a thread other than the control's own, this re-runs itself on the
            // UI thread through a blocking Invoke before touching any grid.
            if (this.InvokeRequired)
            {
                this.Invoke(new EmptyDelegate(ShowDeviceStates));
            }
            else
            {
                this.ShowWiredZones();
                this.ShowRadioSensors();
                this.ShowEnvirometState();
            }
        }
        private void tabSystemState_Layout(object sender, LayoutEventArgs e)
        {
            // Layout fires on resizes and tab changes, so every layout pass rebuilds all three
            // grids.
            this.ShowDeviceStates();
        }
        #region Handlers
        /// <summary>
        /// Handler for btnUpdateWZones click event
        /// </summary>
        private void btnUpdateWZones_Click(object sender, EventArgs e)
        {
            // With no connection the click does nothing and sends nothing.
            if (!Comm.CheckConnection())
            {
                return;
            }
            List<string> commands = CurrentModel.GetUpdateWiredZonesStateCommands();
            // No result comes back here; the grids change only when WorkFinished is raised later
            // for this work.
            Comm.SendData(commands, ComCommunicator.Communicator.WorkTypes.CommandNoAnswer);
        }

        void Comm_WorkFinished(object sender, ComCommunicator.Communicator.WorkEventArgs e)
        {
            // Every update button sends its commands as CommandNoAnswer, so any such finished run redraws all
            // three grids, not only the tab whose button was pressed.
            if (e.type == ComCommunicator.Communicator.WorkTypes.CommandNoAnswer)
            {
                ShowDeviceStates();
            }
        }

        /// <summary>
        /// Same pattern as the wired-zone button, but it sends the radio-zone update commands.
        /// </summary>
        private void btnUpdateRSensors_Click(object sender, EventArgs e)
        {
            if (!Comm.CheckConnection())
            {
                return;
            }
            List<string> commands = CurrentModel.GetUpdateRadioZonesStateCommands();
            Comm.SendData(commands, ComCommunicator.Communicator.WorkTypes.CommandNoAnswer);
        }

        /// <summary>
        /// Same pattern again, with the environment update commands.
        /// </summary>
        private void btnUpdateEnviroment_Click(object sender, EventArgs e)
        {
            if (!Comm.CheckConnection())
            {
                return;
            }
            List<string> commands = CurrentModel.GetUpdateEnviromentCommands();
            Comm.SendData(commands, ComCommunicator.Communicator.WorkTypes.CommandNoAnswer);
        }
        #endregion
    }
}
