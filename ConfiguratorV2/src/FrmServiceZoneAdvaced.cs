/*
 * Edits one service zone of the Multizone_HW3 encoder: its alert flags, SMS text, voice message,
 * partial-guard group and the four exits stored in the model. Load copies the zone into the
 * controls, OK writes the controls back into the same zone object and the model, and Cancel closes
 * without writing. The 24-hour box and the partial-guard box exclude each other through their
 * CheckedChanged handlers, which also fire while the data is loaded.
 */
namespace ConfiguratorV2
{
	public class FrmServiceZoneAdvaced : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// Limited to 15 characters by its MaxLength.
		/// </summary>
		private System.Windows.Forms.TextBox txtZoneSMS;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox cmbVoiceMsg;
		private System.Windows.Forms.CheckBox chbCall;
		private System.Windows.Forms.CheckBox chbSMS;
		/// <summary>
		/// Hidden on the form, but still filled from the zone on load.
		/// </summary>
		private System.Windows.Forms.CheckBox chbOnGuardMonitor;
		private System.Windows.Forms.CheckBox chbOffGuardMonitor;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.CheckBox chbParialGuard;
		private System.Windows.Forms.CheckBox chbSiren;
		private System.Windows.Forms.CheckBox chbTransistor;
		private System.Windows.Forms.CheckBox chbReley1;
		private System.Windows.Forms.CheckBox chbReley2;
		private System.Windows.Forms.GroupBox groupBox1;

		/// <summary>
		/// Edited in place, so the caller sees the changes as soon as OK is pressed.
		/// </summary>
		private Encoders.Multizone_HW3.ServiceZone CurrentZone = null;
		private DeviceModel CurrentModel = null;


		private System.ComponentModel.IContainer components = null;
		public FrmServiceZoneAdvaced(Encoders.Multizone_HW3.ServiceZone currentZone,
									 DeviceModel currentModel)
		{
			// This call is required by the designer.
			InitializeComponent();

			// Add any constructor code after InitializeComponent call.
			this.CurrentZone = currentZone;
			this.CurrentModel = currentModel;


			ToolTipProvider.SubscribeToEvents(this.Controls);
		}
		/// <summary>
		/// Picks the title from CurrentZone.Id: ids 0 to 3 each have a title, and any other id
		/// keeps the placeholder text.
		/// </summary>
		private void SetFormHeader(int zoneId)
		{
			string sHeader = "Заголовок не найден";
			if (CurrentZone.Id == 0) sHeader = "Настройки тамперов";
			if (CurrentZone.Id == 1) sHeader = "Настройки батарей";
			if (CurrentZone.Id == 2) sHeader = "Настройки тестовых сигналов";
			if (CurrentZone.Id == 3) sHeader = "Настройки глушения";

			this.Text = sHeader;
		}

		private void ShowZoneData()
		{
			SetFormHeader(CurrentZone.Id);
			// Данные берем из текущей зоны
			txtZoneSMS.Text        = CurrentZone.sms_text;
			chbCall.Checked        = CurrentZone.call;
			// Order matters here. Checking this box disables and clears partial guard, and the
			// next lines may then check partial guard, whose handler clears this box again. With
			// off_guard_monitor true and groups_no 2, the dialog shows partial guard checked and
			// the 24-hour box cleared.
			chbOffGuardMonitor.Checked = CurrentZone.off_guard_monitor;
			chbOnGuardMonitor.Checked  = CurrentZone.on_guard_monitor;
			
			chbParialGuard.Checked     = false;
			// groups_no 2 means partial guard; any other value shows the box unchecked.
			if (CurrentZone.groups_no == 2) chbParialGuard.Checked = true;

			chbSMS.Checked         = CurrentZone.sms;



            // Выходы берем из зоны

            ZoneExits curZoneExits = CurrentModel.GetZoneExits((byte)(0x10 + CurrentZone.Id));

            // Exits are kept in the model under the key 0x10 plus the zone id, so zone 2 reads key
            // 0x12. Exit1 to Exit4 are shown as siren, relay 1, relay 2 and transistor.
            chbSiren.Checked = curZoneExits.Exit1;
            chbReley1.Checked = curZoneExits.Exit2;
            chbReley2.Checked = curZoneExits.Exit3;
            chbTransistor.Checked = curZoneExits.Exit4;


			// The combo holds "нет" and 1 to 31; the encoder's helper turns the stored byte into
			// the item to select.
			cmbVoiceMsg.SelectedItem = Encoders.Multizone_HW3.GetVoiceMsgFromByte(CurrentZone.voice_msg);

		}

		private void FrmServiceZoneAdvaced_Load(object sender, System.EventArgs e)
		{
			ShowZoneData();
		}


		private void btnOk_Click(object sender, System.EventArgs e)
		{
			CurrentZone.sms_text	= txtZoneSMS.Text;
			CurrentZone.call		= chbCall.Checked;
			CurrentZone.off_guard_monitor	= chbOffGuardMonitor.Checked;
			CurrentZone.on_guard_monitor    = chbOnGuardMonitor.Checked;
			
			// An unchecked box always writes 1, so a zone loaded with some other groups_no is
			// stored as 1 or 2 after OK.
			if(chbParialGuard.Checked) 
			{
				CurrentZone.groups_no = 2;
			} 
			else 
			{
				CurrentZone.groups_no = 1;
			}
			

			CurrentZone.sms			= chbSMS.Checked;

			// The encoder's helper turns the item's text back into a byte. With nothing selected,
			// Convert.ToString passes an empty string.
			CurrentZone.voice_msg = Encoders.Multizone_HW3.GetVoiceMsgFromString(System.Convert.ToString(cmbVoiceMsg.SelectedItem));


            // Сохраняем выходы
            ZoneExits curZoneExists = new ZoneExits();
            curZoneExists.Exit1 = chbSiren.Checked;
            curZoneExists.Exit2 = chbReley1.Checked;
            curZoneExists.Exit3 = chbReley2.Checked;
            curZoneExists.Exit4 = chbTransistor.Checked;
            // A new ZoneExits replaces the stored one under the same key, 0x10 plus the zone id,
            // that was used when loading.
            CurrentModel.SetZoneExits((byte)(0x10 + CurrentZone.Id), curZoneExists);
            
            
            CurrentZone.on_guard_monitor = true;
			this.Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Checking the 24-hour box unchecks and disables partial guard; unchecking only enables it
		/// again and leaves it unchecked.
		/// </summary>
		private void chbOffGuardMonitor_CheckedChanged(object sender, System.EventArgs e)
		{
			if (chbOffGuardMonitor.Checked)
			{
				chbParialGuard.Checked = false;
				chbParialGuard.Enabled = false;
			} 
			else 
			{
				chbParialGuard.Enabled = true;
			}
		}

		/// <summary>
		/// Mirrors the 24-hour handler, so at most one of the two boxes is checked at a time.
		/// </summary>
		private void chbParialGuard_CheckedChanged(object sender, System.EventArgs e)
		{
			if (chbParialGuard.Checked)
			{
				chbOffGuardMonitor.Checked = false;
				chbOffGuardMonitor.Enabled = false;
			}
			else 
			{
				chbOffGuardMonitor.Enabled = true;
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit Dispose, not from the
			// finalizer.
			if( disposing )
			{
				if( components != null ) 
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmServiceZoneAdvaced));
			this.label3 = new System.Windows.Forms.Label();
			this.txtZoneSMS = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.cmbVoiceMsg = new System.Windows.Forms.ComboBox();
			this.chbCall = new System.Windows.Forms.CheckBox();
			this.chbSMS = new System.Windows.Forms.CheckBox();
			this.chbOnGuardMonitor = new System.Windows.Forms.CheckBox();
			this.chbOffGuardMonitor = new System.Windows.Forms.CheckBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.chbParialGuard = new System.Windows.Forms.CheckBox();
			this.chbSiren = new System.Windows.Forms.CheckBox();
			this.chbTransistor = new System.Windows.Forms.CheckBox();
			this.chbReley1 = new System.Windows.Forms.CheckBox();
			this.chbReley2 = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(290, 13);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(63, 13);
			this.label3.TabIndex = 11;
			this.label3.Text = "Текст SMS";
			// 
			// txtZoneSMS
			// 
			this.txtZoneSMS.Location = new System.Drawing.Point(232, 29);
			this.txtZoneSMS.MaxLength = 15;
			this.txtZoneSMS.Name = "txtZoneSMS";
			this.txtZoneSMS.Size = new System.Drawing.Size(170, 20);
			this.txtZoneSMS.TabIndex = 7;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(5, 123);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(64, 26);
			this.label4.TabIndex = 13;
			this.label4.Text = "Голосовое\r\nсообщение";
			// 
			// cmbVoiceMsg
			// 
			this.cmbVoiceMsg.FormattingEnabled = true;
			this.cmbVoiceMsg.Items.AddRange(new object[] {
			"нет",
			"1",
			"2",
			"3",
			"4",
			"5",
			"6",
			"7",
			"8",
			"9",
			"10",
			"11",
			"12",
			"13",
			"14",
			"15",
			"16",
			"17",
			"18",
			"19",
			"20",
			"21",
			"22",
			"23",
			"24",
			"25",
			"26",
			"27",
			"28",
			"29",
			"30",
			"31"});
			this.cmbVoiceMsg.Location = new System.Drawing.Point(111, 123);
			this.cmbVoiceMsg.Name = "cmbVoiceMsg";
			this.cmbVoiceMsg.Size = new System.Drawing.Size(100, 21);
			this.cmbVoiceMsg.TabIndex = 12;
			// 
			// chbCall
			// 
			this.chbCall.AutoSize = true;
			this.chbCall.Location = new System.Drawing.Point(12, 8);
			this.chbCall.Name = "chbCall";
			this.chbCall.Size = new System.Drawing.Size(138, 17);
			this.chbCall.TabIndex = 14;
			this.chbCall.Text = "Оповещение звонком";
			this.chbCall.UseVisualStyleBackColor = true;
			// 
			// chbSMS
			// 
			this.chbSMS.AutoSize = true;
			this.chbSMS.Location = new System.Drawing.Point(12, 31);
			this.chbSMS.Name = "chbSMS";
			this.chbSMS.Size = new System.Drawing.Size(117, 17);
			this.chbSMS.TabIndex = 15;
			this.chbSMS.Text = "Оповещение SMS";
			this.chbSMS.UseVisualStyleBackColor = true;
			// 
			// chbOnGuardMonitor
			// 
			this.chbOnGuardMonitor.AutoSize = true;
			this.chbOnGuardMonitor.Location = new System.Drawing.Point(12, 100);
			this.chbOnGuardMonitor.Name = "chbOnGuardMonitor";
			this.chbOnGuardMonitor.Size = new System.Drawing.Size(199, 17);
			this.chbOnGuardMonitor.TabIndex = 16;
			this.chbOnGuardMonitor.Text = "Проверка при включенной охране";
			this.chbOnGuardMonitor.UseVisualStyleBackColor = true;
			this.chbOnGuardMonitor.Visible = false;
			// 
			// chbOffGuardMonitor
			// 
			this.chbOffGuardMonitor.AutoSize = true;
			this.chbOffGuardMonitor.Location = new System.Drawing.Point(12, 54);
			this.chbOffGuardMonitor.Name = "chbOffGuardMonitor";
			this.chbOffGuardMonitor.Size = new System.Drawing.Size(114, 17);
			this.chbOffGuardMonitor.TabIndex = 17;
			this.chbOffGuardMonitor.Text = "24х часовая зона";
			this.chbOffGuardMonitor.UseVisualStyleBackColor = true;
			this.chbOffGuardMonitor.CheckedChanged += new System.EventHandler(this.chbOffGuardMonitor_CheckedChanged);
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(90, 164);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 32;
			this.btnOk.Text = "Ok";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(214, 164);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 33;
			this.btnCancel.Text = "Отменить";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// chbParialGuard
			// 
			this.chbParialGuard.AutoSize = true;
			this.chbParialGuard.Location = new System.Drawing.Point(12, 77);
			this.chbParialGuard.Name = "chbParialGuard";
			this.chbParialGuard.Size = new System.Drawing.Size(167, 17);
			this.chbParialGuard.TabIndex = 19;
			this.chbParialGuard.Text = "Зона частичной постановки";
			this.chbParialGuard.UseVisualStyleBackColor = true;
			this.chbParialGuard.CheckedChanged += new System.EventHandler(this.chbParialGuard_CheckedChanged);
			// 
			// chbSiren
			// 
			this.chbSiren.AutoSize = true;
			this.chbSiren.Location = new System.Drawing.Point(6, 19);
			this.chbSiren.Name = "chbSiren";
			this.chbSiren.Size = new System.Drawing.Size(63, 17);
			this.chbSiren.TabIndex = 21;
			this.chbSiren.Text = "Сирена";
			this.chbSiren.UseVisualStyleBackColor = true;
			// 
			// chbTransistor
			// 
			this.chbTransistor.AutoSize = true;
			this.chbTransistor.Location = new System.Drawing.Point(6, 46);
			this.chbTransistor.Name = "chbTransistor";
			this.chbTransistor.Size = new System.Drawing.Size(73, 17);
			this.chbTransistor.TabIndex = 22;
			this.chbTransistor.Text = "Тр.выход";
			this.chbTransistor.UseVisualStyleBackColor = true;
			// 
			// chbReley1
			// 
			this.chbReley1.AutoSize = true;
			this.chbReley1.Location = new System.Drawing.Point(95, 19);
			this.chbReley1.Name = "chbReley1";
			this.chbReley1.Size = new System.Drawing.Size(60, 17);
			this.chbReley1.TabIndex = 23;
			this.chbReley1.Text = "Реле 1";
			this.chbReley1.UseVisualStyleBackColor = true;
			// 
			// chbReley2
			// 
			this.chbReley2.AutoSize = true;
			this.chbReley2.Location = new System.Drawing.Point(95, 46);
			this.chbReley2.Name = "chbReley2";
			this.chbReley2.Size = new System.Drawing.Size(60, 17);
			this.chbReley2.TabIndex = 24;
			this.chbReley2.Text = "Реле 2";
			this.chbReley2.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.chbReley2);
			this.groupBox1.Controls.Add(this.chbReley1);
			this.groupBox1.Controls.Add(this.chbTransistor);
			this.groupBox1.Controls.Add(this.chbSiren);
			this.groupBox1.Location = new System.Drawing.Point(232, 69);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(170, 75);
			this.groupBox1.TabIndex = 20;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Выходы";
			// 
			// FrmServiceZoneAdvaced
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(416, 200);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.chbParialGuard);
			this.Controls.Add(this.chbOffGuardMonitor);
			this.Controls.Add(this.chbOnGuardMonitor);
			this.Controls.Add(this.chbSMS);
			this.Controls.Add(this.chbCall);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.cmbVoiceMsg);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.txtZoneSMS);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "FrmServiceZoneAdvaced";
			this.Text = "Сервисная зона";
			this.Load += new System.EventHandler(this.FrmServiceZoneAdvaced_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	
	}
}
