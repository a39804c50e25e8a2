namespace ConfiguratorV2
{
    partial class FrmRadioZoneAdvaced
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
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmRadioZoneAdvaced));
            this.label1 = new System.Windows.Forms.Label();
            this.txtZoneSMS = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cmbVoiceMsg = new System.Windows.Forms.ComboBox();
            this.chbCall = new System.Windows.Forms.CheckBox();
            this.chbSMS = new System.Windows.Forms.CheckBox();
            this.chbOnGuardMonitor = new System.Windows.Forms.CheckBox();
            this.chbOffGuardMonitor = new System.Windows.Forms.CheckBox();
            this.chbShouldBeClosed = new System.Windows.Forms.CheckBox();
            this.chbParialGuard = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chbReley2 = new System.Windows.Forms.CheckBox();
            this.chbReley1 = new System.Windows.Forms.CheckBox();
            this.chbTransistor = new System.Windows.Forms.CheckBox();
            this.chbSiren = new System.Windows.Forms.CheckBox();
            this.chbIgnoreTimeIsOn = new System.Windows.Forms.CheckBox();
            this.chbAlarmDelayIsOn = new System.Windows.Forms.CheckBox();
            this.chbOnGuardDelayIsOn = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtOnGuardDelayTime = new System.Windows.Forms.Label();
            this.txtIgnoreTime = new System.Windows.Forms.Label();
            this.txtHWId = new System.Windows.Forms.Label();
            this.txtAlarmDelayTime = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(287, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Название шлейфа";
            // 
            // txtZoneSMS
            // 
            this.txtZoneSMS.Location = new System.Drawing.Point(232, 30);
            this.txtZoneSMS.MaxLength = 15;
            this.txtZoneSMS.Name = "txtZoneSMS";
            this.txtZoneSMS.Size = new System.Drawing.Size(228, 20);
            this.txtZoneSMS.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(2, 43);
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
            "30"});
            this.cmbVoiceMsg.Location = new System.Drawing.Point(108, 43);
            this.cmbVoiceMsg.Name = "cmbVoiceMsg";
            this.cmbVoiceMsg.Size = new System.Drawing.Size(100, 21);
            this.cmbVoiceMsg.TabIndex = 12;
            // 
            // chbCall
            // 
            this.chbCall.AutoSize = true;
            this.chbCall.Location = new System.Drawing.Point(5, 88);
            this.chbCall.Name = "chbCall";
            this.chbCall.Size = new System.Drawing.Size(138, 17);
            this.chbCall.TabIndex = 14;
            this.chbCall.Text = "Оповещение звонком";
            this.chbCall.UseVisualStyleBackColor = true;
            // 
            // chbSMS
            // 
            this.chbSMS.AutoSize = true;
            this.chbSMS.Location = new System.Drawing.Point(5, 111);
            this.chbSMS.Name = "chbSMS";
            this.chbSMS.Size = new System.Drawing.Size(117, 17);
            this.chbSMS.TabIndex = 15;
            this.chbSMS.Text = "Оповещение SMS";
            this.chbSMS.UseVisualStyleBackColor = true;
            // 
            // chbOnGuardMonitor
            // 
            this.chbOnGuardMonitor.AutoSize = true;
            this.chbOnGuardMonitor.Location = new System.Drawing.Point(5, 221);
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
            this.chbOffGuardMonitor.Location = new System.Drawing.Point(5, 174);
            this.chbOffGuardMonitor.Name = "chbOffGuardMonitor";
            this.chbOffGuardMonitor.Size = new System.Drawing.Size(117, 17);
            this.chbOffGuardMonitor.TabIndex = 17;
            this.chbOffGuardMonitor.Text = "24-х часовая зона";
            this.chbOffGuardMonitor.UseVisualStyleBackColor = true;
            this.chbOffGuardMonitor.CheckedChanged += new System.EventHandler(this.chbOffGuardMonitor_CheckedChanged);
            // 
            // chbShouldBeClosed
            // 
            this.chbShouldBeClosed.AutoSize = true;
            this.chbShouldBeClosed.Location = new System.Drawing.Point(5, 134);
            this.chbShouldBeClosed.Name = "chbShouldBeClosed";
            this.chbShouldBeClosed.Size = new System.Drawing.Size(135, 17);
            this.chbShouldBeClosed.TabIndex = 18;
            this.chbShouldBeClosed.Text = "Должен быть закрыт";
            this.chbShouldBeClosed.UseVisualStyleBackColor = true;
            // 
            // chbParialGuard
            // 
            this.chbParialGuard.AutoSize = true;
            this.chbParialGuard.Location = new System.Drawing.Point(5, 198);
            this.chbParialGuard.Name = "chbParialGuard";
            this.chbParialGuard.Size = new System.Drawing.Size(167, 17);
            this.chbParialGuard.TabIndex = 19;
            this.chbParialGuard.Text = "Зона частичной постановки";
            this.chbParialGuard.UseVisualStyleBackColor = true;
            this.chbParialGuard.CheckedChanged += new System.EventHandler(this.chbParialGuard_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chbReley2);
            this.groupBox1.Controls.Add(this.chbReley1);
            this.groupBox1.Controls.Add(this.chbTransistor);
            this.groupBox1.Controls.Add(this.chbSiren);
            this.groupBox1.Location = new System.Drawing.Point(232, 70);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(170, 75);
            this.groupBox1.TabIndex = 20;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Выходы";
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
            // chbIgnoreTimeIsOn
            // 
            this.chbIgnoreTimeIsOn.AutoSize = true;
            this.chbIgnoreTimeIsOn.Location = new System.Drawing.Point(232, 221);
            this.chbIgnoreTimeIsOn.Name = "chbIgnoreTimeIsOn";
            this.chbIgnoreTimeIsOn.Size = new System.Drawing.Size(139, 17);
            this.chbIgnoreTimeIsOn.TabIndex = 23;
            this.chbIgnoreTimeIsOn.Text = "Время игнорирования";
            this.chbIgnoreTimeIsOn.UseVisualStyleBackColor = true;
            // 
            // chbAlarmDelayIsOn
            // 
            this.chbAlarmDelayIsOn.AutoSize = true;
            this.chbAlarmDelayIsOn.Location = new System.Drawing.Point(232, 198);
            this.chbAlarmDelayIsOn.Name = "chbAlarmDelayIsOn";
            this.chbAlarmDelayIsOn.Size = new System.Drawing.Size(143, 17);
            this.chbAlarmDelayIsOn.TabIndex = 22;
            this.chbAlarmDelayIsOn.Text = "Задержка оповещения";
            this.chbAlarmDelayIsOn.UseVisualStyleBackColor = true;
            // 
            // chbOnGuardDelayIsOn
            // 
            this.chbOnGuardDelayIsOn.AutoSize = true;
            this.chbOnGuardDelayIsOn.Location = new System.Drawing.Point(232, 175);
            this.chbOnGuardDelayIsOn.Name = "chbOnGuardDelayIsOn";
            this.chbOnGuardDelayIsOn.Size = new System.Drawing.Size(139, 17);
            this.chbOnGuardDelayIsOn.TabIndex = 21;
            this.chbOnGuardDelayIsOn.Text = "Задержка постановки";
            this.chbOnGuardDelayIsOn.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(423, 177);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(42, 13);
            this.label5.TabIndex = 27;
            this.label5.Text = "секунд";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(423, 200);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(42, 13);
            this.label6.TabIndex = 28;
            this.label6.Text = "секунд";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(423, 223);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(37, 13);
            this.label7.TabIndex = 29;
            this.label7.Text = "минут";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(2, 9);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(84, 13);
            this.label8.TabIndex = 31;
            this.label8.Text = "Номер шлейфа";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(127, 260);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 32;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(251, 260);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 33;
            this.btnCancel.Text = "Отменить";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // txtOnGuardDelayTime
            // 
            this.txtOnGuardDelayTime.AutoSize = true;
            this.txtOnGuardDelayTime.Location = new System.Drawing.Point(377, 176);
            this.txtOnGuardDelayTime.Name = "txtOnGuardDelayTime";
            this.txtOnGuardDelayTime.Size = new System.Drawing.Size(39, 13);
            this.txtOnGuardDelayTime.TabIndex = 34;
            this.txtOnGuardDelayTime.Text = "время";
            // 
            // txtIgnoreTime
            // 
            this.txtIgnoreTime.AutoSize = true;
            this.txtIgnoreTime.Location = new System.Drawing.Point(377, 223);
            this.txtIgnoreTime.Name = "txtIgnoreTime";
            this.txtIgnoreTime.Size = new System.Drawing.Size(39, 13);
            this.txtIgnoreTime.TabIndex = 35;
            this.txtIgnoreTime.Text = "время";
            // 
            // txtHWId
            // 
            this.txtHWId.AutoSize = true;
            this.txtHWId.Location = new System.Drawing.Point(93, 9);
            this.txtHWId.Name = "txtHWId";
            this.txtHWId.Size = new System.Drawing.Size(35, 13);
            this.txtHWId.TabIndex = 37;
            this.txtHWId.Text = "label2";
            // 
            // txtAlarmDelayTime
            // 
            this.txtAlarmDelayTime.AutoSize = true;
            this.txtAlarmDelayTime.Location = new System.Drawing.Point(377, 200);
            this.txtAlarmDelayTime.Name = "txtAlarmDelayTime";
            this.txtAlarmDelayTime.Size = new System.Drawing.Size(39, 13);
            this.txtAlarmDelayTime.TabIndex = 38;
            this.txtAlarmDelayTime.Text = "время";
            // 
            // FrmRadioZoneAdvaced
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(472, 294);
            this.Controls.Add(this.txtAlarmDelayTime);
            this.Controls.Add(this.txtHWId);
            this.Controls.Add(this.txtIgnoreTime);
            this.Controls.Add(this.txtOnGuardDelayTime);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.chbIgnoreTimeIsOn);
            this.Controls.Add(this.chbAlarmDelayIsOn);
            this.Controls.Add(this.chbOnGuardDelayIsOn);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.chbParialGuard);
            this.Controls.Add(this.chbShouldBeClosed);
            this.Controls.Add(this.chbOffGuardMonitor);
            this.Controls.Add(this.chbOnGuardMonitor);
            this.Controls.Add(this.chbSMS);
            this.Controls.Add(this.chbCall);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cmbVoiceMsg);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtZoneSMS);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FrmRadioZoneAdvaced";
            this.Text = "Беспроводная зона (расширенные настройки)";
            this.Load += new System.EventHandler(this.FrmRadioZoneAdvaced_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtZoneSMS;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cmbVoiceMsg;
        private System.Windows.Forms.CheckBox chbCall;
        private System.Windows.Forms.CheckBox chbSMS;
        private System.Windows.Forms.CheckBox chbOnGuardMonitor;
        private System.Windows.Forms.CheckBox chbOffGuardMonitor;
        private System.Windows.Forms.CheckBox chbShouldBeClosed;
        private System.Windows.Forms.CheckBox chbParialGuard;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox chbReley2;
        private System.Windows.Forms.CheckBox chbReley1;
        private System.Windows.Forms.CheckBox chbTransistor;
        private System.Windows.Forms.CheckBox chbSiren;
        private System.Windows.Forms.CheckBox chbIgnoreTimeIsOn;
        private System.Windows.Forms.CheckBox chbAlarmDelayIsOn;
        private System.Windows.Forms.CheckBox chbOnGuardDelayIsOn;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label txtOnGuardDelayTime;
        private System.Windows.Forms.Label txtIgnoreTime;
        private System.Windows.Forms.Label txtHWId;
        private System.Windows.Forms.Label txtAlarmDelayTime;
    }
}
