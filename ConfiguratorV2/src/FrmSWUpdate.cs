/*
 * The user picks an image file. Write builds a new loader, subscribes to its four events, sizes
 * the progress bar from the step count FillFlash returns, and starts WriteFlash. While writing,
 * only Stop is enabled. Each progress event advances the bar by one, and the complete, error and
 * suspend events all end in Finish, which restores the buttons and reports the result. Every
 * loader event reaches the controls through OnUiThread, and closing the form mid-write asks the
 * loader to stop.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using SWLoader;

namespace ConfiguratorV2
{
    /// <summary>
    /// Writes a firmware image to the panel through SWLoader_Tracker_v1, which opens the port
    /// itself (the program must be disconnected). The loader's events come from its worker thread.
    /// </summary>
    public class FrmSWUpdate : Form
    {
        /// <summary>
        /// Set once in the constructor; both the loader and the port label use it.
        /// </summary>
        string PortName = "";
        /// <summary>
        /// A new instance replaces it on every Write click, and Stop and closing act on the latest
        /// one.
        /// </summary>
        SWLoader_Tracker_v1 Loader = null;

        // The loader always uses Handshake.None; the handshake is accepted for the caller's sake.
        public FrmSWUpdate(string portName, Handshake handShake)
        {
            InitializeComponent();

            PortName = portName;
            lblPort.Text = "Порт: " + PortName;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                txtFile.Text = ofd.FileName;
            }
        }

        private void btnWrite_Click(object sender, EventArgs e)
        {
            try
            {
                Loader = new SWLoader_Tracker_v1(PortName);
                Loader.SamleEvent += new EventHandler(Loader_SamleEvent);
                Loader.WriteComplete += new EventHandler(Loader_WriteComplete);
                Loader.WritingError += new EventHandler(Loader_WritingError);
                Loader.WriteSuspend += new EventHandler(Loader_WriteSuspend);

                prgbProgress.Value = 0;
                // The step count from FillFlash becomes Maximum; with 200 steps, 200 progress
                // events fill the bar.
                prgbProgress.Maximum = Loader.FillFlash(txtFile.Text);
                Console.WriteLine("FrmSWUpdate: " + txtFile.Text + ", steps " + prgbProgress.Maximum);

                // A false result leaves the buttons as they were, so Write can simply be pressed
                // again.
                if (Loader.WriteFlash(PortName))
                {
                    SetWriting(true);
                    lblStatus.Text = "Идет запись ПО...";
                }
                else
                {
                    Message.Show(this, "Не удалось открыть порт " + PortName);
                }
            }
            catch (Exception ex)
            {
                // Any exception from building the loader, reading the file or starting the write
                // is logged and shown, and the buttons stay unchanged.
                Console.WriteLine("FrmSWUpdate: " + ex.Message);
                Message.Show(this, ex.Message);
            }
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // Reached only while writing, because Stop is enabled only between a successful
            // WriteFlash and Finish, so Loader is set here.
            Loader.StopWriting();
        }

        /// <summary>
        /// Blocks a second write or a change of file while a write is running.
        /// </summary>
        private void SetWriting(bool writing)
        {
            btnWrite.Enabled = !writing;
            btnBrowse.Enabled = !writing;
            btnStop.Enabled = writing;
        }

        // Runs the action on the form's thread; a form already closed drops it.
        private void OnUiThread(MethodInvoker action)
        {
            try
            {
                // Invoke blocks the loader's thread until the action has run on the form's thread.
                // If the form is already closed it throws, and the catch logs the error and drops
                // the update.
                Invoke(action);
            }
            catch (Exception ex)
            {
                Console.WriteLine("FrmSWUpdate: " + ex.Message);
            }
        }

        private void Finish(string text)
        {
            // Because Invoke waits, the loader's thread stays blocked until the user dismisses the
            // result message.
            OnUiThread(delegate
            {
                Console.WriteLine("FrmSWUpdate: " + text);
                SetWriting(false);
                lblStatus.Text = text;
                Message.Show(this, text);
            });
        }

        void Loader_SamleEvent(object sender, EventArgs e)
        {
            OnUiThread(delegate
            {
                // Capped at Maximum, so extra progress events cannot push Value out of range,
                // which would throw.
                if (prgbProgress.Value < prgbProgress.Maximum) prgbProgress.Value += 1;
            });
        }

        void Loader_WriteComplete(object sender, EventArgs e)
        {
            Finish("Запись ПО завершена");
        }

        void Loader_WritingError(object sender, EventArgs e)
        {
            Finish("Ошибка записи ПО");
        }

        void Loader_WriteSuspend(object sender, EventArgs e)
        {
            Finish("Запись ПО остановлена");
        }

        private void FrmSWUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stop is enabled only while a write runs, so this tells whether a write is
            // unfinished.
            if (btnStop.Enabled)
            {
                Loader.StopWriting();
            }
        }

        private void InitializeComponent()
        {
            this.lblPort = new System.Windows.Forms.Label();
            this.txtFile = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.prgbProgress = new System.Windows.Forms.ProgressBar();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnWrite = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.Location = new System.Drawing.Point(12, 12);
            this.lblPort.Name = "lblPort";
            // 
            // txtFile
            // 
            this.txtFile.Location = new System.Drawing.Point(12, 36);
            this.txtFile.Name = "txtFile";
            this.txtFile.Size = new System.Drawing.Size(260, 20);
            this.txtFile.TabIndex = 1;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(280, 34);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 2;
            this.btnBrowse.Text = "Файл...";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // prgbProgress
            // 
            this.prgbProgress.Location = new System.Drawing.Point(12, 68);
            this.prgbProgress.Name = "prgbProgress";
            this.prgbProgress.Size = new System.Drawing.Size(343, 20);
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(12, 96);
            this.lblStatus.Name = "lblStatus";
            // 
            // btnWrite
            // 
            this.btnWrite.Location = new System.Drawing.Point(12, 122);
            this.btnWrite.Name = "btnWrite";
            this.btnWrite.Size = new System.Drawing.Size(100, 23);
            this.btnWrite.TabIndex = 3;
            this.btnWrite.Text = "Записать";
            this.btnWrite.Click += new System.EventHandler(this.btnWrite_Click);
            // 
            // btnStop
            // 
            this.btnStop.Enabled = false;
            this.btnStop.Location = new System.Drawing.Point(255, 122);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(100, 23);
            this.btnStop.TabIndex = 4;
            this.btnStop.Text = "Остановить";
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // FrmSWUpdate
            // 
            this.ClientSize = new System.Drawing.Size(367, 157);
            this.Controls.Add(this.lblPort);
            this.Controls.Add(this.txtFile);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.prgbProgress);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnWrite);
            this.Controls.Add(this.btnStop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FrmSWUpdate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Обновление ПО";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmSWUpdate_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.TextBox txtFile;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.ProgressBar prgbProgress;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Button btnWrite;
        private System.Windows.Forms.Button btnStop;
    }
}
