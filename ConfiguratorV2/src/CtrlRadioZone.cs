/*
 * Shows one zone's radio sensors from a device model in a grid and lets the user add, rename and
 * deactivate them. ShowSensors rebuilds every row from CurrentModel on the UI thread. While it
 * runs, Updating makes CellValueChanged ignore the control's own writes. The edit button unlocks
 * the name cell, and a committed name is written to the model's sensor object before a posted
 * rebuild. The control listens for the communicator's WorkStarted event, and if work started while
 * it was alive, Dispose sends a disable command when the connection is up.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using ComCommunicator;

namespace ConfiguratorV2
{
  public partial class CtrlRadioZone : UserControl
  {
    /// <summary>
    /// Rows are filled from the model on the first layout pass and rebuilt after each change, so
    /// grid cells hold no state that the model lacks.
    /// </summary>
    byte ZoneId = 0;
    /// <summary>
    /// Rows are read from this model's sensor table, and edits go to the RadioSensor objects it
    /// returns for a global id.
    /// </summary>
    DeviceModel CurrentModel = null;
    private bool DataChanged = false;
    /// <summary>
    /// True only while ShowSensors writes cells, so value-change events raised by those writes are
    /// skipped.
    /// </summary>
    private bool Updating = false;
    private Communicator Comm = null;
    /// <summary>
    /// Set by Comm_WorkStarted and read by SendCommandDisable during Dispose.
    /// </summary>
    public bool CommandWasSent = false;
    /// <summary>
    /// Set when a name edit ends with a mouse button down; the next CellClick is dropped once and
    /// the flag cleared.
    /// </summary>
    private bool IgnoreEditClick = false;

    public CtrlRadioZone(DeviceModel currentModel, byte zoneId, ComCommunicator.Communicator comm)
    {
      InitializeComponent();

      CurrentModel = currentModel;
      ZoneId = zoneId;
      Comm = comm;

      ToolTipProvider.SubscribeToEvents(this.Controls);
    }

    private delegate void EmptyDelegate();
    /// <summary>
    /// Calls from other threads re-enter through Invoke, so row edits always run on the UI thread;
    /// clearing the rows also locks every name cell again.
    /// </summary>
    private void ShowSensors()
    {
      if (this.InvokeRequired)
      {
        this.Invoke(new EmptyDelegate(ShowSensors));
      }
      else
      {
        Updating = true;
        DataChanged = false;

        dgvRadioSensors.Rows.Clear();

        DataTable dtSensors = CurrentModel.GetDeviceRadioSensors(ZoneId);
        foreach (DataRow row in dtSensors.Rows)
        {
          int index = dgvRadioSensors.Rows.Add();
          DataGridViewRow addedRow = dgvRadioSensors.Rows[index];

          // The hidden global id is the key the click and value-change handlers use to find the
          // sensor in the model.
          addedRow.Cells["txtSensorGlobalId"].Value = row["SensorNum"];
          addedRow.Cells["txtSensorName"].Value = row["SensorName"];
          addedRow.Cells["txtSensorID"].Value = row["SensorID"];
          // The model position is zero-based and shown one-based, so position 0 appears as 1.
          addedRow.Cells["txtSensorNum"].Value = Convert.ToByte(row["SensorPosInZone"]) + 1;
          addedRow.Cells["txtSensorType"].Value = row["SensorType1"];

          addedRow.Cells["txtSensorGlobalId"].ReadOnly = true;
          addedRow.Cells["txtSensorName"].ReadOnly = true;
          addedRow.Cells["txtSensorID"].ReadOnly = true;
          addedRow.Cells["txtSensorNum"].ReadOnly = true;
          addedRow.Cells["txtSensorType"].ReadOnly = true;
        }

        ButtonPainter.UpdateCellColors(dgvRadioSensors);

        Updating = false;
      }
    }

    private void CtrlRadioZone_Layout(object sender, LayoutEventArgs e)
    {
      // Later layout passes keep the name cell the user had unlocked.
      Layout -= CtrlRadioZone_Layout;
      // Runs on the first layout pass only, since the handler has just unsubscribed itself.
      ShowSensors();
    }

    private void btnAddRadioSensor_Click(object sender, EventArgs e)
    {
      FrmNewSensor f = new FrmNewSensor(CurrentModel, Comm, ZoneId);
      // ShowDialog blocks until the form closes; the grid is rebuilt afterwards whatever the
      // dialog did.
      f.ShowDialog();
      f.Dispose();

      ShowSensors();
    }

    private void dgvRadioSensors_CellClick(object sender, DataGridViewCellEventArgs e)
    {
      if (IgnoreEditClick)
      {
        IgnoreEditClick = false;
        return;
      }

      // Clicks on the header row (index -1) carry no sensor.
      if (e.RowIndex < 0) return;

      int sensorId = Convert.ToInt16(dgvRadioSensors.Rows[e.RowIndex].Cells["txtSensorGlobalId"].Value);
      string colName = Convert.ToString(dgvRadioSensors.Columns[e.ColumnIndex].Name);
      Encoders.Multizone_HW3.RadioSensor sensor = CurrentModel.GetRadioSensorById(sensorId);

      if (colName == "txtSensorDelete")
      {
        // The sensor is only marked inactive in the model; the rebuild then reloads rows from the
        // model.
        sensor.active = false;
        ShowSensors();
      }

      if (colName == "txtSensorEdit")
      {
        // Each edit click flips the lock, so the first click unlocks the name and the second locks
        // it again.
        dgvRadioSensors.Rows[e.RowIndex].Cells["txtSensorName"].ReadOnly = !dgvRadioSensors.Rows[e.RowIndex].Cells["txtSensorName"].ReadOnly;
      }

      ButtonPainter.UpdateCellColors(dgvRadioSensors);
    }

    private void dgvRadioSensors_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
      // Skips writes made by ShowSensors itself and header events.
      if (Updating) return;
      if (e.RowIndex < 0) return;

      int sensorId = Convert.ToInt16(dgvRadioSensors.Rows[e.RowIndex].Cells["txtSensorGlobalId"].Value);
      string colName = Convert.ToString(dgvRadioSensors.Columns[e.ColumnIndex].Name);
      Encoders.Multizone_HW3.RadioSensor sensor = CurrentModel.GetRadioSensorById(sensorId);

      // The name is read from the row whichever column changed; it is used only for the name
      // column.
      string name = Convert.ToString(dgvRadioSensors.Rows[e.RowIndex].Cells["txtSensorName"].Value);

      if (sensor != null)
      {
        if (colName == "txtSensorName")
        {
          sensor.Name = name;

          // The rebuild below locks the name cell again. Only a click ends the edit with a mouse
          // button down; Enter or Tab leave no click to skip.
          IgnoreEditClick = MouseButtons != MouseButtons.None;
          DataChanged = true;
        }
      }
      else
      {
        Message.Show(this, "SensorId not found");
      }

      // Posted, so the grid first ends its key or click.
      if (DataChanged) BeginInvoke((MethodInvoker)ShowSensors);
    }

    private void CtrlRadioZone_Load(object sender, EventArgs e)
    {
      // Subscribed on Load and removed in Dispose.
      Comm.WorkStarted += new Communicator.WorkStartedEventHandler(Comm_WorkStarted);
    }

    void Comm_WorkStarted(object sender, Communicator.WorkEventArgs e)
    {
      CommandWasSent = true;
    }

    private void dgvRadioSensors_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
    {
      // Header cells keep default painting; only body button cells get images.
      if (e.RowIndex == -1)
        return;

      if (dgvRadioSensors.Columns[e.ColumnIndex].CellType == typeof(DataGridViewButtonCell))
      {
        string colName = dgvRadioSensors.Columns[e.ColumnIndex].Name;
        ButtonPainter.DrawImage((DataGridViewButtonCell)dgvRadioSensors.Rows[e.RowIndex].Cells[e.ColumnIndex], e, colName);
      }
    }

    private void SendCommandDisable()
    {
      // Nothing is sent unless communicator work started during this control's life.
      if (!CommandWasSent) return;

      List<string> lstCommands = new List<string>();
      lstCommands.Add(Encoders.Multizone_HW3.GetDisableCommand());

      // When disconnected the disable command is dropped, not queued.
      if (Comm.ConnectionStatus() == true)
      {
        Comm.SendData(lstCommands, Communicator.WorkTypes.CommandNoAnswer);
      }
    }
  }
}
