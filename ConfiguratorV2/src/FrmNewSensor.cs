/*
 * A dialog that adds a radio sensor to one zone, with the sensor code either typed as eight hex
 * digits or filled in by the device after a search. Load subscribes to two model events: timer
 * ticks count down on the search button, and a forwarded message stores its DevType and writes its
 * code through SetSensorCode. Every code change resolves the sensor type in GetDevType. Save
 * checks the code and the resolved type, then calls AddSensorToZone. Closing sends a disable
 * command while connected, and Dispose detaches the model handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComCommunicator;
namespace ConfiguratorV2
{
	public class FrmNewSensor : Form
	{
		/// <summary>
		/// Lets the two setters re-invoke themselves on the UI thread when a model event arrives on
		/// another thread.
		/// </summary>
		private delegate void StringDelegate(string text);

		private IContainer components = null;

		private Button btnSensorSave;

		private Button btnSensorCancel;

		private Label label1;

		private Label label2;

		private Label label3;

		private Label lblZoneName;

		private Label label4;

		private TextBox txtSensorName;

		private TextBox txtSensorCodeCRC16;

		private Button btnSearchSensor;

		private Label lblSensorType;

		private DeviceModel CurrentModel = null;

		private Communicator Comm = null;

		private byte ZoneId = 0;

		/// <summary>
		/// Type resolved from the current code, or null when the code is not eight hex digits or
		/// the lookup failed; Save refuses while it is null.
		/// </summary>
		private Encoders.Multizone_HW3.RadioSensorType SensorTypeFromCode = null;

		/// <summary>
		/// DevType from the last forwarded message; it is read only when GetDevType runs with
		/// fromEvent true.
		/// </summary>
		private byte DevTypeFromDevice = 255;

		private bool TextChangedHandeled = false;

		public FrmNewSensor(DeviceModel currentModel, Communicator comm, byte zoneId)
		{
			this.InitializeComponent();
			this.CurrentModel = currentModel;
			this.Comm = comm;
			this.ZoneId = zoneId;
			ToolTipProvider.SubscribeToEvents(base.Controls);
		}

		private void FrmNewSensor_Load(object sender, EventArgs e)
		{
			this.CurrentModel.Event_FarwardedMessageReceived += new DeviceModel.FarwardedMessageReceivedEventHandler(this.CurrentModel_Event_FarwardedMessageReceived);
			this.CurrentModel.Event_RadioCommandTimerTick += new DeviceModel.BrelokReceivedEventHandler(this.CurrentModel_Event_RadioCommandTimerTick);
			this.lblZoneName.Text = this.CurrentModel.GetRadioZoneName(this.ZoneId);
		}

		/// <summary>
		/// For example, a tick with "5" shows "Поиск 5", and "0" restores the plain caption.
		/// </summary>
		private void SetSensorTimer(string text)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new FrmNewSensor.StringDelegate(this.SetSensorTimer), new object[]
				{
					text
				});
				return;
			}
			this.btnSearchSensor.Text = "Поиск " + text;
			if (text == "0")
			{
				this.btnSearchSensor.Text = "Поиск";
			}
		}

		private void SetSensorCode(string text)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new FrmNewSensor.StringDelegate(this.SetSensorCode), new object[]
				{
					text
				});
				return;
			}
			// The flag makes the TextChanged handler that the next assignment fires skip its own
			// lookup, so the type is resolved once with the device-reported DevType instead of the
			// 255 used for typed input. The same code again fires no TextChanged, so the flag is
			// cleared here too.
			this.TextChangedHandeled = true;
			this.txtSensorCodeCRC16.Text = text;
			this.TextChangedHandeled = false;
			this.GetDevType(true);
		}

		private void CurrentModel_Event_RadioCommandTimerTick(object sender, DeviceModel.BrelokReceivedEventArgs e)
		{
			// The tick's OwnerId is the value shown after the search caption.
			this.SetSensorTimer(e.OwnerId.ToString());
		}

		private void CurrentModel_Event_FarwardedMessageReceived(object sender, DeviceModel.FarwardedMessageReceivedEventArgs e)
		{
			// DevType is stored before SetSensorCode because GetDevType(true) reads it. X8 pads to
			// eight uppercase hex digits, so 0x1A2B becomes 00001A2B and passes the length check.
			this.DevTypeFromDevice = e.Message.DevType;
			this.SetSensorCode(e.Message.code_crc16.ToString("X8"));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			// Detaching here stops the model from calling into this form once it is disposed.
			this.CurrentModel.Event_FarwardedMessageReceived -= new DeviceModel.FarwardedMessageReceivedEventHandler(this.CurrentModel_Event_FarwardedMessageReceived);
			this.CurrentModel.Event_RadioCommandTimerTick -= new DeviceModel.BrelokReceivedEventHandler(this.CurrentModel_Event_RadioCommandTimerTick);
			base.Dispose(disposing);
		}

		private void btnSensorCancel_Click(object sender, EventArgs e)
		{
			base.Close();
		}

		private void btnSearchSensor_Click(object sender, EventArgs e)
		{
			List<string> list = new List<string>();
			// Sends one add-sensor command for this zone, built for the plain sensor kind, and
			// expects an answer.
			list.Add(Encoders.Multizone_HW3.GetAddSensorCommand(this.ZoneId, Encoders.Multizone_HW3.SensorType.sensor));
			this.Comm.SendData(list, Communicator.WorkTypes.CommandWithAnswer);
		}

		private void btnSensorSave_Click(object sender, EventArgs e)
		{
			if (this.txtSensorCodeCRC16.Text.Length == 0)
			{
				Message.Show(this, "Не задан код датчика");
				return;
			}
			uint sensorCode = 0u;
			try
			{
				// Base 16 parsing throws on non-hex text, and the message is shown instead;
				// MaxLength 8 keeps the value within uint.
				sensorCode = Convert.ToUInt32(this.txtSensorCodeCRC16.Text, 16);
			}
			catch (Exception)
			{
				Message.Show(this, "Формат кода неправильный");
				return;
			}
			if (this.SensorTypeFromCode == null)
			{
				Message.Show(this, "Необходимо ввести правильный код датчика");
				return;
			}
			// A valid code of some other radio type is rejected here, so only the sensor kind
			// reaches the model.
			if (this.SensorTypeFromCode.SensType != Encoders.Multizone_HW3.SensorType.sensor)
			{
				Message.Show(this, "Введенный код не является кодом датчика");
				return;
			}
			bool result = this.CurrentModel.AddSensorToZone(this.ZoneId, sensorCode, this.SensorTypeFromCode, this.txtSensorName.Text);
			// The form stays open when the model reports failure.
			if (result)
			{
				base.Close();
			}
		}

		private void GetDevType(bool fromEvent)
		{
			// Only exactly eight characters are looked up. Shorter text, a parse error or a lookup
			// exception all reset the label and clear SensorTypeFromCode.
			if (this.txtSensorCodeCRC16.Text.Length == 8)
			{
				try
				{
					uint code = Convert.ToUInt32(this.txtSensorCodeCRC16.Text, 16);
					byte devType = 255;
					// Typed input is looked up with 255; device input uses the DevType it came
					// with.
					if (fromEvent)
					{
						devType = this.DevTypeFromDevice;
					}
					this.SensorTypeFromCode = Encoders.Multizone_HW3.GetRadioSensorTypeByCode(code, false, devType);
					this.lblSensorType.Text = this.SensorTypeFromCode.Name;
					return;
				}
				catch (Exception)
				{
					this.lblSensorType.Text = "Неопределен";
					this.SensorTypeFromCode = null;
					return;
				}
			}
			this.lblSensorType.Text = "Неопределен";
			this.SensorTypeFromCode = null;
		}

		private void txtSensorCodeCRC16_TextChanged(object sender, EventArgs e)
		{
			// The flag is consumed here, so only the one TextChanged raised by SetSensorCode is
			// skipped.
			if (this.TextChangedHandeled)
			{
				this.TextChangedHandeled = false;
				return;
			}
			this.GetDevType(false);
		}

		private void FrmNewSensor_FormClosing(object sender, FormClosingEventArgs e)
		{
			List<string> list = new List<string>();
			list.Add(Encoders.Multizone_HW3.GetDisableCommand());
			// The disable command is sent on every close, after Save or Cancel, but only while the
			// connection is up, and no answer is awaited.
			if (this.Comm.ConnectionStatus())
			{
				this.Comm.SendData(list, Communicator.WorkTypes.CommandNoAnswer);
			}
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmNewSensor));
			this.btnSensorSave = new Button();
			this.btnSensorCancel = new Button();
			this.label1 = new Label();
			this.label2 = new Label();
			this.label3 = new Label();
			this.lblZoneName = new Label();
			this.label4 = new Label();
			this.txtSensorName = new TextBox();
			this.txtSensorCodeCRC16 = new TextBox();
			this.btnSearchSensor = new Button();
			this.lblSensorType = new Label();
			base.SuspendLayout();
			this.btnSensorSave.Location = new Point(122,123);
			this.btnSensorSave.Name = "btnSensorSave";
			this.btnSensorSave.Size = new Size(75, 23);
			this.btnSensorSave.TabIndex = 0;
			this.btnSensorSave.Text = "Сохранить";
			this.btnSensorSave.UseVisualStyleBackColor = true;
			this.btnSensorSave.Click += new EventHandler(this.btnSensorSave_Click);
			this.btnSensorCancel.Location = new Point(223,123);
			this.btnSensorCancel.Name = "btnSensorCancel";
			this.btnSensorCancel.Size = new Size(75, 23);
			this.btnSensorCancel.TabIndex = 1;
			this.btnSensorCancel.Text = "Отмена";
			this.btnSensorCancel.UseVisualStyleBackColor = true;
			this.btnSensorCancel.Click += new EventHandler(this.btnSensorCancel_Click);
			this.label1.AutoSize = true;
			this.label1.Location = new Point(10,13);
			this.label1.Name = "label1";
			this.label1.Size = new Size(103, 13);
			this.label1.TabIndex = 2;
			this.label1.Text = "Название шлейфа:";
			this.label2.AutoSize = true;
			this.label2.Location = new Point(10,40);
			this.label2.Name = "label2";
			this.label2.Size = new Size(103, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "Название датчика:";
			this.label3.AutoSize = true;
			this.label3.Location = new Point(41,66);
			this.label3.Name = "label3";
			this.label3.Size = new Size(72, 13);
			this.label3.TabIndex = 4;
			this.label3.Text = "Код датчика:";
			this.lblZoneName.AutoSize = true;
			this.lblZoneName.Location = new Point(119,13);
			this.lblZoneName.Name = "lblZoneName";
			this.lblZoneName.Size = new Size(70, 13);
			this.lblZoneName.TabIndex = 5;
			this.lblZoneName.Text = "lblZoneName";
			this.label4.AutoSize = true;
			this.label4.Location = new Point(41,93);
			this.label4.Name = "label4";
			this.label4.Size = new Size(72, 13);
			this.label4.TabIndex = 6;
			this.label4.Text = "Тип датчика:";
			this.txtSensorName.Location = new Point(122,40);
			this.txtSensorName.MaxLength = 15;
			this.txtSensorName.Name = "txtSensorName";
			this.txtSensorName.Size = new Size(200, 20);
			this.txtSensorName.TabIndex = 7;
			this.txtSensorCodeCRC16.Location = new Point(122,66);
			this.txtSensorCodeCRC16.MaxLength = 8;
			this.txtSensorCodeCRC16.Name = "txtSensorCodeCRC16";
			this.txtSensorCodeCRC16.Size = new Size(119, 20);
			this.txtSensorCodeCRC16.TabIndex = 8;
			this.txtSensorCodeCRC16.TextChanged += new EventHandler(this.txtSensorCodeCRC16_TextChanged);
			this.btnSearchSensor.Location = new Point(247,66);
			this.btnSearchSensor.Name = "btnSearchSensor";
			this.btnSearchSensor.Size = new Size(75, 23);
			this.btnSearchSensor.TabIndex = 10;
			this.btnSearchSensor.Text = "Поиск";
			this.btnSearchSensor.UseVisualStyleBackColor = true;
			this.btnSearchSensor.Click += new EventHandler(this.btnSearchSensor_Click);
			this.lblSensorType.AutoSize = true;
			this.lblSensorType.Location = new Point(119,93);
			this.lblSensorType.Name = "lblSensorType";
			this.lblSensorType.Size = new Size(75, 13);
			this.lblSensorType.TabIndex = 11;
			this.lblSensorType.Text = "Неопределен";
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(335, 158);
			base.Controls.Add(this.lblSensorType);
			base.Controls.Add(this.btnSearchSensor);
			base.Controls.Add(this.txtSensorCodeCRC16);
			base.Controls.Add(this.txtSensorName);
			base.Controls.Add(this.label4);
			base.Controls.Add(this.lblZoneName);
			base.Controls.Add(this.label3);
			base.Controls.Add(this.label2);
			base.Controls.Add(this.label1);
			base.Controls.Add(this.btnSensorCancel);
			base.Controls.Add(this.btnSensorSave);
			base.FormBorderStyle = FormBorderStyle.FixedSingle;
			base.Icon = (Icon)resources.GetObject("$this.Icon");
			base.MaximizeBox = false;
			base.Name = "FrmNewSensor";
			this.Text = "Новый датчик";
			base.FormClosing += new FormClosingEventHandler(this.FrmNewSensor_FormClosing);
			base.Load += new EventHandler(this.FrmNewSensor_Load);
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
