namespace ConfiguratorV2
{
    partial class MainForm 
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.MenueStripMainForm = new System.Windows.Forms.MenuStrip();
            this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuWriteModel = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuReadModel = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuChangePassword = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSWUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuResetSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuConnection = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuConnect = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDisconnect = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSWVersion = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuHelpInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMainForm = new System.Windows.Forms.ToolStrip();
            this.tsBtnSystemSettings = new System.Windows.Forms.ToolStripButton();
            this.tsBtnSystemState = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsBtnRead = new System.Windows.Forms.ToolStripButton();
            this.tsBtnWrite = new System.Windows.Forms.ToolStripButton();
            this.tsPrgbProgress = new System.Windows.Forms.ToolStripProgressBar();
            this.tsbtnConnectDisconnect = new System.Windows.Forms.ToolStripButton();
            this.panelMainForm = new System.Windows.Forms.Panel();
            this.imglFrmMain = new System.Windows.Forms.ImageList(this.components);
            this.panelMain = new System.Windows.Forms.Panel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.MenueStripMainForm.SuspendLayout();
            this.ToolStripMainForm.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // MenueStripMainForm
            // 
            this.MenueStripMainForm.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.MenueStripMainForm.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile,
            this.mnuConnection,
            this.mnuHelp});
            this.MenueStripMainForm.Location = new System.Drawing.Point(0, 0);
            this.MenueStripMainForm.Name = "MenueStripMainForm";
            this.MenueStripMainForm.Size = new System.Drawing.Size(1042, 24);
            this.MenueStripMainForm.TabIndex = 0;
            this.MenueStripMainForm.Text = "menuStrip1";
            // 
            // mnuFile
            // 
            this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuWriteModel,
            this.mnuReadModel,
            this.mnuChangePassword,
            this.mnuSWUpdate,
            this.mnuResetSettings});
            this.mnuFile.Image = global::ConfiguratorV2.Properties.Resources.folder;
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.Size = new System.Drawing.Size(61, 20);
            this.mnuFile.Text = "Файл";
            this.mnuFile.Click += new System.EventHandler(this.mnuFile_Click);
            // 
            // mnuWriteModel
            // 
            this.mnuWriteModel.Image = global::ConfiguratorV2.Properties.Resources.filesave;
            this.mnuWriteModel.Name = "mnuWriteModel";
            this.mnuWriteModel.Size = new System.Drawing.Size(185, 22);
            this.mnuWriteModel.Text = "Загрузить в файл";
            this.mnuWriteModel.Click += new System.EventHandler(this.mnuWriteModel_Click);
            // 
            // mnuReadModel
            // 
            this.mnuReadModel.Image = global::ConfiguratorV2.Properties.Resources.fileopen;
            this.mnuReadModel.Name = "mnuReadModel";
            this.mnuReadModel.Size = new System.Drawing.Size(185, 22);
            this.mnuReadModel.Text = "Загрузить из файла";
            this.mnuReadModel.Click += new System.EventHandler(this.mnuReadModel_Click);
            // 
            // mnuChangePassword
            // 
            this.mnuChangePassword.Image = global::ConfiguratorV2.Properties.Resources.encrypted;
            this.mnuChangePassword.Name = "mnuChangePassword";
            this.mnuChangePassword.Size = new System.Drawing.Size(185, 22);
            this.mnuChangePassword.Text = "Смена пароля";
            this.mnuChangePassword.Click += new System.EventHandler(this.mnuChangePassword_Click);
            // 
            // mnuSWUpdate
            // 
            this.mnuSWUpdate.Image = global::ConfiguratorV2.Properties.Resources.db_comit;
            this.mnuSWUpdate.Name = "mnuSWUpdate";
            this.mnuSWUpdate.Size = new System.Drawing.Size(185, 22);
            this.mnuSWUpdate.Text = "Обновление ПО";
            this.mnuSWUpdate.Click += new System.EventHandler(this.mnuSWUpdate_Click);
            // 
            // mnuResetSettings
            // 
            this.mnuResetSettings.Enabled = false;
            this.mnuResetSettings.Image = global::ConfiguratorV2.Properties.Resources.mail_delete;
            this.mnuResetSettings.Name = "mnuResetSettings";
            this.mnuResetSettings.Size = new System.Drawing.Size(185, 22);
            this.mnuResetSettings.Text = "Сброс настроек";
            this.mnuResetSettings.Click += new System.EventHandler(this.mnuResetSettings_Click);
            // 
            // mnuConnection
            // 
            this.mnuConnection.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSettings,
            this.toolStripMenuItem1,
            this.mnuConnect,
            this.mnuDisconnect});
            this.mnuConnection.Image = global::ConfiguratorV2.Properties.Resources.connect_creating;
            this.mnuConnection.Name = "mnuConnection";
            this.mnuConnection.Size = new System.Drawing.Size(110, 20);
            this.mnuConnection.Text = "Подключение";
            // 
            // mnuSettings
            // 
            this.mnuSettings.Image = global::ConfiguratorV2.Properties.Resources.advancedsettings;
            this.mnuSettings.Name = "mnuSettings";
            this.mnuSettings.Size = new System.Drawing.Size(156, 22);
            this.mnuSettings.Text = "Настройка";
            this.mnuSettings.Click += new System.EventHandler(this.mnuSettings_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(153, 6);
            // 
            // mnuConnect
            // 
            this.mnuConnect.Image = global::ConfiguratorV2.Properties.Resources.connect_established;
            this.mnuConnect.Name = "mnuConnect";
            this.mnuConnect.Size = new System.Drawing.Size(156, 22);
            this.mnuConnect.Text = "Подключение";
            this.mnuConnect.Click += new System.EventHandler(this.mnuConnect_Click);
            // 
            // mnuDisconnect
            // 
            this.mnuDisconnect.Enabled = false;
            this.mnuDisconnect.Image = global::ConfiguratorV2.Properties.Resources.connect_no;
            this.mnuDisconnect.Name = "mnuDisconnect";
            this.mnuDisconnect.Size = new System.Drawing.Size(156, 22);
            this.mnuDisconnect.Text = "Отключение";
            this.mnuDisconnect.ToolTipText = "adfasdfadsfasdfasdf\r\nasdfasdfasdfasdf\r\nasdfasdfasdfasdf\r\nasdfasdfasdfasdf\r\n";
            this.mnuDisconnect.Click += new System.EventHandler(this.mnuDisconnect_Click);
            // 
            // mnuHelp
            // 
            this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSWVersion,
            this.toolStripMenuItem3,
            this.mnuHelpInfo,
            this.toolStripMenuItem2});
            this.mnuHelp.Image = global::ConfiguratorV2.Properties.Resources.help;
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.Size = new System.Drawing.Size(80, 20);
            this.mnuHelp.Text = "Справка";
            // 
            // mnuSWVersion
            // 
            this.mnuSWVersion.Image = global::ConfiguratorV2.Properties.Resources.kcmpci;
            this.mnuSWVersion.Name = "mnuSWVersion";
            this.mnuSWVersion.Size = new System.Drawing.Size(186, 22);
            this.mnuSWVersion.Text = "О программе";
            this.mnuSWVersion.Click += new System.EventHandler(this.mnuSWVersion_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(183, 6);
            this.toolStripMenuItem3.Visible = false;
            // 
            // mnuHelpInfo
            // 
            this.mnuHelpInfo.Image = global::ConfiguratorV2.Properties.Resources.hwinfo;
            this.mnuHelpInfo.Name = "mnuHelpInfo";
            this.mnuHelpInfo.Size = new System.Drawing.Size(186, 22);
            this.mnuHelpInfo.Text = "Помощь";
            this.mnuHelpInfo.Visible = false;
            this.mnuHelpInfo.Click += new System.EventHandler(this.mnuHelpInfo_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.AutoSize = false;
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(211, 3);
            this.toolStripMenuItem2.Text = "_____________________";
            // 
            // ToolStripMainForm
            // 
            this.ToolStripMainForm.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.ToolStripMainForm.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.ToolStripMainForm.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsBtnSystemSettings,
            this.tsBtnSystemState,
            this.toolStripSeparator2,
            this.tsBtnRead,
            this.tsBtnWrite,
            this.tsPrgbProgress,
            this.tsbtnConnectDisconnect});
            this.ToolStripMainForm.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.ToolStripMainForm.Location = new System.Drawing.Point(0, 24);
            this.ToolStripMainForm.Name = "ToolStripMainForm";
            this.ToolStripMainForm.Size = new System.Drawing.Size(1042, 31);
            this.ToolStripMainForm.TabIndex = 0;
            this.ToolStripMainForm.Text = "toolStrip1";
            // 
            // tsBtnSystemSettings
            // 
            this.tsBtnSystemSettings.CheckOnClick = true;
            this.tsBtnSystemSettings.Image = global::ConfiguratorV2.Properties.Resources.advancedsettings;
            this.tsBtnSystemSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnSystemSettings.Name = "tsBtnSystemSettings";
            this.tsBtnSystemSettings.Size = new System.Drawing.Size(139, 28);
            this.tsBtnSystemSettings.Text = "Настройка системы";
            this.tsBtnSystemSettings.Click += new System.EventHandler(this.tsBtnSystemSettings_Click);
            // 
            // tsBtnSystemState
            // 
            this.tsBtnSystemState.CheckOnClick = true;
            this.tsBtnSystemState.Image = global::ConfiguratorV2.Properties.Resources.remote;
            this.tsBtnSystemState.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnSystemState.Name = "tsBtnSystemState";
            this.tsBtnSystemState.Size = new System.Drawing.Size(139, 28);
            this.tsBtnSystemState.Text = "Состояние системы";
            this.tsBtnSystemState.Click += new System.EventHandler(this.tsBtnSystemState_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 31);
            // 
            // tsBtnRead
            // 
            this.tsBtnRead.Enabled = false;
            this.tsBtnRead.Image = global::ConfiguratorV2.Properties.Resources.folder;
            this.tsBtnRead.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnRead.Name = "tsBtnRead";
            this.tsBtnRead.Size = new System.Drawing.Size(93, 28);
            this.tsBtnRead.Text = "Прочитать";
            this.tsBtnRead.Click += new System.EventHandler(this.tsBtnRead_Click);
            // 
            // tsBtnWrite
            // 
            this.tsBtnWrite.Enabled = false;
            this.tsBtnWrite.Image = global::ConfiguratorV2.Properties.Resources.folder_sent_mail;
            this.tsBtnWrite.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnWrite.Name = "tsBtnWrite";
            this.tsBtnWrite.Size = new System.Drawing.Size(83, 28);
            this.tsBtnWrite.Text = "Записать";
            this.tsBtnWrite.Click += new System.EventHandler(this.tsBtnWrite_Click);
            // 
            // tsPrgbProgress
            // 
            this.tsPrgbProgress.Name = "tsPrgbProgress";
            this.tsPrgbProgress.Size = new System.Drawing.Size(200, 28);
            // 
            // tsbtnConnectDisconnect
            // 
            this.tsbtnConnectDisconnect.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnConnectDisconnect.Image")));
            this.tsbtnConnectDisconnect.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnConnectDisconnect.Name = "tsbtnConnectDisconnect";
            this.tsbtnConnectDisconnect.Size = new System.Drawing.Size(113, 28);
            this.tsbtnConnectDisconnect.Text = "Подключиться";
            this.tsbtnConnectDisconnect.Click += new System.EventHandler(this.tsbtnConnectDisconnect_Click);
            // 
            // panelMainForm
            // 
            this.panelMainForm.AutoScroll = true;
            this.panelMainForm.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelMainForm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMainForm.Location = new System.Drawing.Point(0, 55);
            this.panelMainForm.Name = "panelMainForm";
            this.panelMainForm.Size = new System.Drawing.Size(1042, 431);
            this.panelMainForm.TabIndex = 2;
            // 
            // imglFrmMain
            // 
            this.imglFrmMain.Images.AddRange(new System.Drawing.Image[] { global::ConfiguratorV2.Properties.Resources.connect_no, global::ConfiguratorV2.Properties.Resources.connect_established });
            this.imglFrmMain.TransparentColor = System.Drawing.Color.Transparent;
            this.imglFrmMain.Images.SetKeyName(0, "connect_no.png");
            this.imglFrmMain.Images.SetKeyName(1, "connect_established.png");
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.panelMainForm);
            this.panelMain.Controls.Add(this.ToolStripMainForm);
            this.panelMain.Controls.Add(this.MenueStripMainForm);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(1042, 486);
            this.panelMain.TabIndex = 0;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1042, 486);
            this.Controls.Add(this.panelMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this.MenueStripMainForm;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.Text = "Form1";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.MenueStripMainForm.ResumeLayout(false);
            this.MenueStripMainForm.PerformLayout();
            this.ToolStripMainForm.ResumeLayout(false);
            this.ToolStripMainForm.PerformLayout();
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.MenuStrip MenueStripMainForm;
        private System.Windows.Forms.ToolStripMenuItem mnuFile;
        private System.Windows.Forms.ToolStripMenuItem mnuWriteModel;
        private System.Windows.Forms.ToolStripMenuItem mnuReadModel;
        private System.Windows.Forms.ToolStripMenuItem mnuChangePassword;
        private System.Windows.Forms.ToolStripMenuItem mnuConnection;
        private System.Windows.Forms.ToolStripMenuItem mnuSettings;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem mnuConnect;
        private System.Windows.Forms.ToolStripMenuItem mnuDisconnect;
        private System.Windows.Forms.ToolStripMenuItem mnuHelp;
        private System.Windows.Forms.ToolStripMenuItem mnuSWVersion;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem mnuHelpInfo;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStrip ToolStripMainForm;
        private System.Windows.Forms.ToolStripButton tsBtnSystemSettings;
        private System.Windows.Forms.ToolStripButton tsBtnSystemState;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tsBtnRead;
        private System.Windows.Forms.ToolStripButton tsBtnWrite;
        private System.Windows.Forms.ToolStripProgressBar tsPrgbProgress;
        private System.Windows.Forms.Panel panelMainForm;
        private System.Windows.Forms.ToolStripMenuItem mnuSWUpdate;
        private System.Windows.Forms.ToolStripButton tsbtnConnectDisconnect;
        private System.Windows.Forms.ImageList imglFrmMain;
        private System.Windows.Forms.ToolStripMenuItem mnuResetSettings;
        private System.Windows.Forms.Panel panelMain;

        private System.Windows.Forms.ToolTip toolTip1;
    }
}
